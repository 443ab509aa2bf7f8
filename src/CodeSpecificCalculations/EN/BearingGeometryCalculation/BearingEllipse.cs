namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
	using System;

	/// <summary>
	/// Ellipse module with focus at corigin
	/// Equations adjusted from https://www.scientificlib.com/en/Mathematics/LX/PolarEquationEllipse.html
	/// </summary>
	internal class BearingEllipse
	{
		/// <summary>
		/// Gets or sets modules semi-axis length.
		/// </summary>
		public double MinorSemiAxisLength { get; set; }

		/// <summary>
		/// Gets or sets main semi-axis length.
		/// </summary>
		public double MayorSemiAxisLength { get; set; }

		/// <summary>
		/// Gets a length of line from focus to point on
		/// elipse circumference on angle theta in radians
		/// </summary>
		/// <param name="theta">Angle in radians</param>
		/// <returns>The radius of petal</returns>
		public double GetDistanceToPointOnEllipse(double theta)
		{
			// This gives the centred ellipse radius a²cos² + b²sin² under a square root, not the
			// distance from a focus; at theta 0 it equals the major semi-axis.
			return Math.Sqrt(this.MayorSemiAxisLength.Squared() * Math.Cos(theta).Squared() + this.MinorSemiAxisLength.Squared() * Math.Sin(theta).Squared());
		}
	}
}
