// Stand-in for the maker's framework: namespace CI.Geometry2D.
namespace CI.Geometry2D
{
    public class Point2D
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
