// Stand-in for the maker's framework: namespace CI.Geometry2D.
namespace CI.Geometry2D
{
    public class Point2D
    {
        public double X { get; }
        public double Y { get; }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
