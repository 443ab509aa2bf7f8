// Stand-in for the maker's framework: namespace CI.Geometry3D.
using System;
using System.Collections.Generic;

namespace CI.Geometry3D
{
    public interface IPoint3D
    {
        double X { get; }
        double Y { get; }
        double Z { get; }
    }

    public class Point3D : IPoint3D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3D()
        {
        }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class Vector3D
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public enum SegmentType
    {
        Line,
        Arc,
        Parametric
    }

    public interface ISegment3D
    {
        SegmentType SegmentType { get; }
        IPoint3D StartPoint { get; }
        IPoint3D EndPoint { get; }
    }

    public class LineSegment3D : ISegment3D
    {
        public SegmentType SegmentType => SegmentType.Line;
        public IPoint3D StartPoint { get; }
        public IPoint3D EndPoint { get; }

        public LineSegment3D(IPoint3D startPoint, IPoint3D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }

    /// <summary>Circular arc through StartPoint, IntermediatePoint and EndPoint, in that order.</summary>
    public class ArcSegment3D : ISegment3D
    {
        public SegmentType SegmentType => SegmentType.Arc;
        public IPoint3D StartPoint { get; }
        public IPoint3D IntermediatePoint { get; }
        public IPoint3D EndPoint { get; }

        public ArcSegment3D(IPoint3D startPoint, IPoint3D intermediatePoint, IPoint3D endPoint)
        {
            StartPoint = startPoint;
            IntermediatePoint = intermediatePoint;
            EndPoint = endPoint;
        }
    }

    public interface IPolyLine3D
    {
        IList<ISegment3D> Segments { get; }
    }

    public class PolyLine3D : IPolyLine3D
    {
        public IList<ISegment3D> Segments { get; }

        public PolyLine3D(IList<ISegment3D> segments)
        {
            Segments = segments;
        }
    }

    public class Region3D
    {
        public IPolyLine3D Outline { get; }

        public Region3D(IPolyLine3D outline)
        {
            Outline = outline;
        }
    }

    public interface IMatrix44
    {
        Vector3D AxisZ { get; }
        IPoint3D TransformToGCS(IPoint3D point);
        IPoint3D TransformToLCS(IPoint3D point);
    }

    /// <summary>Coordinate system given by its origin and three unit axes, all in global coordinates.</summary>
    public class CoordSystemMatrix : IMatrix44
    {
        private readonly IPoint3D origin;
        private readonly Vector3D[] axes;

        public Vector3D AxisZ => axes[2];

        public CoordSystemMatrix(IPoint3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
        {
            this.origin = origin;
            axes = new[] { axisX, axisY, axisZ };
        }

        public IPoint3D TransformToGCS(IPoint3D point)
        {
            double[] local = { point.X, point.Y, point.Z };
            var result = new Point3D(origin.X, origin.Y, origin.Z);
            for (int i = 0; i < 3; i++)
            {
                result.X += local[i] * axes[i].X;
                result.Y += local[i] * axes[i].Y;
                result.Z += local[i] * axes[i].Z;
            }

            return result;
        }

        public IPoint3D TransformToLCS(IPoint3D point)
        {
            var d = GeomOperation.Subtract(point, origin);
            return new Point3D(GeomOperation.Dot(d, axes[0]), GeomOperation.Dot(d, axes[1]), GeomOperation.Dot(d, axes[2]));
        }
    }

    public static class GeomOperation
    {
        /// <summary>
        /// Copies the polyline with every arc replaced by segmentsPerArc equal chords; straight
        /// segments stay. The stand-in takes the one flag value its caller passes, false.
        /// </summary>
        public static PolyLine3D GetDiscretizedPolyline(PolyLine3D polyline, bool discretizeLines, int segmentsPerArc)
        {
            var segments = new List<ISegment3D>();
            foreach (var segment in polyline.Segments)
            {
                if (segment is ArcSegment3D arc)
                {
                    segments.AddRange(SplitArc(arc, segmentsPerArc));
                }
                else
                {
                    segments.Add(segment);
                }
            }

            return new PolyLine3D(segments);
        }

        /// <summary>True when the vectors are parallel or opposite: the sine of their angle is within the tolerance.</summary>
        public static bool IsCollinear(Vector3D a, Vector3D b, double tolerance)
        {
            return Length(Cross(a, b)) <= tolerance * Length(a) * Length(b);
        }

        internal static Vector3D Subtract(IPoint3D a, IPoint3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        internal static double Dot(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        private static Vector3D Cross(Vector3D a, Vector3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        private static double Length(Vector3D a) => Math.Sqrt(Dot(a, a));

        private static Vector3D Scale(Vector3D a, double k) => new Vector3D(a.X * k, a.Y * k, a.Z * k);

        private static IList<ISegment3D> SplitArc(ArcSegment3D arc, int count)
        {
            // Centre of the circle through the three points: with a = S - E and b = M - E,
            // centre = E + ((|a|²b - |b|²a) × (a × b)) / (2|a × b|²).
            Vector3D a = Subtract(arc.StartPoint, arc.EndPoint);
            Vector3D b = Subtract(arc.IntermediatePoint, arc.EndPoint);
            Vector3D axb = Cross(a, b);
            Vector3D w = Cross(new Vector3D(Dot(a, a) * b.X - Dot(b, b) * a.X, Dot(a, a) * b.Y - Dot(b, b) * a.Y,
                Dot(a, a) * b.Z - Dot(b, b) * a.Z), axb);
            w = Scale(w, 1 / (2 * Dot(axb, axb)));
            var centre = new Point3D(arc.EndPoint.X + w.X, arc.EndPoint.Y + w.Y, arc.EndPoint.Z + w.Z);

            // Local axes in the arc's plane, turning from the start through the intermediate point.
            Vector3D radiusStart = Subtract(arc.StartPoint, centre);
            double radius = Length(radiusStart);
            Vector3D e1 = Scale(radiusStart, 1 / radius);
            Vector3D normal = Cross(Subtract(arc.IntermediatePoint, arc.StartPoint), Subtract(arc.EndPoint, arc.IntermediatePoint));
            normal = Scale(normal, 1 / Length(normal));
            Vector3D e2 = Cross(normal, e1);
            Vector3D radiusEnd = Subtract(arc.EndPoint, centre);
            double sweep = Math.Atan2(Dot(radiusEnd, e2), Dot(radiusEnd, e1));
            if (sweep <= 0)
            {
                sweep += 2 * Math.PI;
            }

            var chords = new List<ISegment3D>();
            IPoint3D previous = arc.StartPoint;
            for (int i = 1; i <= count; i++)
            {
                double angle = sweep * i / count;
                IPoint3D next = i == count ? arc.EndPoint : new Point3D(
                    centre.X + radius * (Math.Cos(angle) * e1.X + Math.Sin(angle) * e2.X),
                    centre.Y + radius * (Math.Cos(angle) * e1.Y + Math.Sin(angle) * e2.Y),
                    centre.Z + radius * (Math.Cos(angle) * e1.Z + Math.Sin(angle) * e2.Z));
                chords.Add(new LineSegment3D(previous, next));
                previous = next;
            }

            return chords;
        }
    }
}
