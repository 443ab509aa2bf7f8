// Stand-in for the maker's framework: namespace SyneLin.ConnectionCalculator.
using System;
using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.ConnectionCalculator
{
    public static class AnalyticGeometryCalculator
    {
        public static IPoint3D ConvertPointToIPoint3D(Point2D point) => new Point3D(point.X, point.Y, 0);

        /// <summary>Distance in the XY plane; Z is ignored.</summary>
        public static double Point2PointDistanceIn2D(IPoint3D a, IPoint3D b) => Math.Sqrt(Math.Pow(a.X - b.X, 2) + Math.Pow(a.Y - b.Y, 2));

        /// <summary>
        /// Distance from the point to the segment, measured along the perpendicular; false when the
        /// foot of the perpendicular is off the segment.
        /// </summary>
        public static bool Point2LineProjectionDistanceIn3D(IPoint3D point, IPoint3D start, IPoint3D end, out double distance)
        {
            Vector3D segment = GeomOperation.Subtract(end, start);
            double t = GeomOperation.Dot(GeomOperation.Subtract(point, start), segment) / GeomOperation.Dot(segment, segment);
            distance = 0;
            if (!(t >= 0 && t <= 1))
            {
                return false;
            }

            var foot = new Point3D(start.X + t * segment.X, start.Y + t * segment.Y, start.Z + t * segment.Z);
            Vector3D d = GeomOperation.Subtract(point, foot);
            distance = Math.Sqrt(GeomOperation.Dot(d, d));
            return true;
        }
    }
}
