/*
 * Selects connectors whose bolts are in compression: SetForces must be called first, then
 * GetConnectorsInCompression maps each compressed bolt id back to a connector from the
 * constructor's list.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.Common
{
    public class ConnectorsManager
    {
        private BoltInternalForces boltInternalForces { get; set; }
        private IList<IConnector> connectors;

        public ConnectorsManager()
        {
        }

        public ConnectorsManager(IList<IConnector> connectors)
        {
            this.connectors = connectors;
        }

        public void SetForces(BoltInternalForces boltInternalForces)
        {
            this.boltInternalForces = boltInternalForces;
        }

        public IList<IConnector> GetConnectorsInCompression()
        {
            IList<IConnector> connectorsInCompression = new List<IConnector>();
            foreach (var boltForce in boltInternalForces.BoltsForces)
            {
                // Only the first force entry of each bolt is read; N = 0 counts as compression, N
                // = 0.1 does not.
                if (boltForce.Value.FirstOrDefault().N <= 0)
                {
                    // An id with no matching connector adds null here, and those entries are
                    // stripped before returning.
                    connectorsInCompression.Add(connectors.FirstOrDefault((IConnector c) => c.UniqueId == boltForce.Key));
                }
            }

            (connectorsInCompression as List<IConnector>).RemoveAll((IConnector s) => s == null);

            return connectorsInCompression;
        }
    }
}
