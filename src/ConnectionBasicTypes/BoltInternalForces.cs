using System.Collections.Generic;
using CI.Connections.Data.InternalForces;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Internal forces of the bolts.
    /// </summary>
    public class BoltInternalForces
    {
        /// <summary>
        /// Forces of each bolt, by bolt UniqueId.
        /// </summary>
        public IDictionary<int, IList<BoltForce>> BoltsForces { get; set; }
    }
}
