using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// What the pin rules read of one pin and the plates it passes through.
    /// </summary>
    public interface IPinDetailingData
    {
        IConnector Connector { get; }
        IConnectionSetup ConnectionSetup { get; }
        IList<IOpenConnectorGridPart> ConnectorGridParts { get; }
        IPinCheckResData PinCheckResData { get; }
    }
}
