/*
 * Holds two limit angles, E1 and E2, and a limit distance as settable values.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
	public class BearingCalculationConstraintsEN
	{
		public double LimitAngleE1 { get; set; }

		public double LimitAngleE2 { get; set; }

		public double LimitDistance { get; set; }
	}
}
