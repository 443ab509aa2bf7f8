// Stand-in for the maker's framework: namespace ConModeler.ConnectionPlugIn.
using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConnectionSetup
    {
        double DistanceDiameterEdge { get; }
        double DistanceDiameterBetween { get; }
        double DistanceDiameterBetweenBP { get; }
        /// <summary>The steel code's setup, such as an ISteelSetupECEN.</summary>
        object SteelSetup { get; }
    }

    public class ConnectionSetup : IConnectionSetup
    {
        public double DistanceDiameterEdge { get; set; }
        public double DistanceDiameterBetween { get; set; }
        public double DistanceDiameterBetweenBP { get; set; }
        public object SteelSetup { get; set; }
    }

    public interface IConnectorData
    {
        IList<int> FillerPlates { get; }
        IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; }
    }

    public class ConnectorData : IConnectorData
    {
        public IList<int> FillerPlates { get; set; } = new List<int>();
        public IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; set; }
    }
}
