/*
 * Carries the inputs of one pin's detailing checks, fixed at construction: the connector, the
 * connection setup, its grid parts and the pin check result data.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class PinDetailingData : IPinDetailingData
    {
        public IConnector Connector { get; }
        public IConnectionSetup ConnectionSetup { get; }
        public IList<IOpenConnectorGridPart> ConnectorGridParts { get; }
        /// <summary>
        /// Result data from the pin check, passed on for use by the detailing checks.
        /// </summary>
        public IPinCheckResData PinCheckResData { get; }

        public PinDetailingData(IConnector connector, IConnectionSetup connectionSetup,
            IList<IOpenConnectorGridPart> connectorGridParts, IPinCheckResData pinCheckResData)
        {
            Connector = connector;
            ConnectionSetup = connectionSetup;
            ConnectorGridParts = connectorGridParts;
            PinCheckResData = pinCheckResData;
        }
    }
}
