/*
 * Gives the square of a value, such as 0.03 giving 0.0009.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
	internal static class DoubleExtensions
	{
		public static double Squared(this double value)
		{
			return value * value;
		}
	}
}
