// Stand-in for the maker's framework: namespace CI.Connections.Data.InternalForces.
namespace CI.Connections.Data.InternalForces
{
    public class BoltForce
    {
        /// <summary>Axial force; compression is negative.</summary>
        public double N { get; set; }
    }
}
