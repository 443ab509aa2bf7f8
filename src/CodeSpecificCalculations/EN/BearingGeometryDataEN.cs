namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
	using SyneLin.Connections.Model;

	/// <summary>
	/// Bearing geometry of one plate; distances in metres from the hole centre.
	/// </summary>
	public class BearingGeometryDataEN
	{
		public IOpenPlate RelatedPlate { get; set; }

		/// <summary>
		/// End distance, in the direction of the force.
		/// </summary>
		public double BoltEdgeDist_e1 { get; set; }

		/// <summary>
		/// Edge distance, across the force.
		/// </summary>
		public double BoltEdgeDist_e2 { get; set; }
	}
}
