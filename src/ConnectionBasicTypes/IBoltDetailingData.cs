using System.Collections.Generic;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// What the bolt rules read of one connector and its grid.
    /// </summary>
    public interface IBoltDetailingData
    {
        IConnector Connector { get; }
        IOpenConnectorGrid CurrentBoltGrid { get; }
        IList<IConnector> ConnectorsToCompare { get; }
        IConnectionSetup ConnectionSetup { get; }
        IList<IOpenConnectorGridPart> ConnectorGridParts { get; }
        IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; }
        /// <summary>
        /// Grid coordinate system of each connector, by connector UniqueId.
        /// </summary>
        IDictionary<int, IMatrix44> GridsLCS { get; }
        bool IsAnchor { get; }
    }
}
