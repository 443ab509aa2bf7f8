/*
 * Builds a closed polyline that approximates an ellipse in global coordinates. Points are sampled
 * at a fixed angle step around an ellipse centred on the local origin, with radius A along local x
 * and radius B along local y. Each point is moved to global coordinates by the given matrix, and
 * consecutive points are joined by line segments.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
	using CI.Geometry3D;
	using System;
	using System.Collections.Generic;

	public static class BearingCalculationHelper
	{
		/// <summary>
		/// Transforms ellipse with focus at origin into local coordinate system
		/// </summary>
		/// <param name="lcsMatrix"></param>
		/// <param name="radiusA">EndDist</param>
		/// <param name="radiusB">EdgeDist</param>
		/// <param name="discretizationAngleInDeg">Angle step for approximation with segments</param>
		public static IPolyLine3D GetDiscreteEllipsePolyline(IMatrix44 lcsMatrix, double radiusA, double radiusB, double discretizationAngleInDeg = 10)
		{
			double angleRad = discretizationAngleInDeg * Math.PI / 180;
			// The point count is rounded up. A 10° step gives 36 points; a 7° step gives
			// ceil(51.43) = 52 points, the last at 357°.
			int numberOfSegments = (int)Math.Ceiling(360 / discretizationAngleInDeg);
			IList<IPoint3D> points = new List<IPoint3D>();
			for (int i = 0; i < numberOfSegments; i++)
			{
				double pointDistA = radiusA * Math.Cos(i * angleRad);
				double pointDistB = radiusB * Math.Sin(i * angleRad);
				Point3D localPoint = new Point3D(pointDistA, pointDistB, 0);
				points.Add(lcsMatrix.TransformToGCS(localPoint));
			}

			IList<ISegment3D> finalSegments = new List<ISegment3D>();
			for (int i = 0; i < points.Count; i++)
			{
				// The last point links back to the first, which closes the outline, so there are
				// as many segments as points.
				var j = (i == points.Count - 1) ? 0 : i + 1;
				finalSegments.Add(new LineSegment3D(points[i], points[j]));
			}

			return new PolyLine3D(finalSegments);
		}
	}
}
