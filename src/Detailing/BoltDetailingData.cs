/*
 * Holds the inputs of one connector's bolt detailing checks. Every value is fixed at construction
 * except CurrentBoltGrid, which is searched again on each read. FillerPlates and the grid list
 * come from the connector data, and ConnectorsToCompare is the allConnectors list as passed in.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class BoltDetailingData : IBoltDetailingData
    {
        public IConnector Connector { get; }
        /// <summary>
        /// Null when there is no grid list or no grid contains this connector.
        /// </summary>
        public IOpenConnectorGrid CurrentBoltGrid => GetCurrentBoltGrid();
        public IList<IConnector> ConnectorsToCompare { get; }
        public IConnectionSetup ConnectionSetup { get; }
        public IList<IOpenConnectorGridPart> ConnectorGridParts { get; }
        public IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; }
        public IDictionary<int, IMatrix44> GridsLCS { get; }
        public IList<int> FillerPlates { get; }
        /// <summary>
        /// Anchors skip the grid-mixing check and the bearing-bolt-with-weld check in
        /// BoltDetailingCalculator.
        /// </summary>
        public bool IsAnchor { get; }

        public BoltDetailingData(IConnector connector, IList<IConnector> allConnectors, IConnectionSetup connectionSetup,
            IList<IOpenConnectorGridPart> connectorGridParts, IDictionary<int, IMatrix44> gridsLCS,
            IConnectorData connectorData, bool isAnchor = false)
        {
            Connector = connector;
            ConnectorsToCompare = allConnectors;
            ConnectionSetup = connectionSetup;
            ConnectorGridParts = connectorGridParts;
            GridsLCS = gridsLCS;
            FillerPlates = connectorData.FillerPlates;
            IsAnchor = isAnchor;
            BoltsAndPreloadedBoltsGrids = connectorData.BoltsAndPreloadedBoltsGrids;
        }

        private IOpenConnectorGrid GetCurrentBoltGrid()
        {
            var availableGrids = BoltsAndPreloadedBoltsGrids;
            if (availableGrids == null) return null;

            // Takes the first grid whose fasteners include this connector's UniqueId; if several
            // grids match, the later ones are ignored.
            return availableGrids.Where((IOpenConnectorGrid grid) => grid.Fasteners.Any((fastener) => fastener.UniqueId == Connector.UniqueId)).FirstOrDefault();
        }
    }
}
