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
		/// Gets or sets minor semi-axis length.
		/// </summary>
		public double MinorSemiAxisLength { get; set; }

		/// <summary>
		/// Gets or sets main semi-axis length.
		/// </summary>
		public double MajorSemiAxisLength { get; set; }

		/// <summary>
		/// Gets a length of line from focus to point on
		/// elipse circumference on angle theta in radians
		/// </summary>
		/// <param name="theta">Angle in radians</param>
		/// <returns>The radius of petal</returns>
		public double GetDistanceToPointOnEllipse(double theta)
		{
			// Polar form relative to the focus, r = a(1 - e²) / (1 - e cos theta) with e = sqrt(1 - b²/a²);
			// theta 0 points from the focus through the centre, to the far vertex at a(1 + e).
			double eccentricity = Math.Sqrt(1 - (this.MinorSemiAxisLength / this.MajorSemiAxisLength).Squared());
			return this.MajorSemiAxisLength * (1 - eccentricity.Squared()) / (1 - eccentricity * Math.Cos(theta));
		}
	}
}
