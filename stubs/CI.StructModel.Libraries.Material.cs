// Stand-in for the maker's framework: namespace CI.StructModel.Libraries.Material.
namespace CI.StructModel.Libraries.Material
{
    public interface IMaterial
    {
    }

    public interface IMatSteel : IMaterial
    {
        double GetFy(double thickness);
        double GetFu(double thickness);
    }

    /// <summary>Steel grade with fy and fu for t &lt;= 40 mm and for 40 mm &lt; t &lt;= 80 mm (lengths in metres).</summary>
    public class MatSteel : IMatSteel
    {
        private readonly double fy, fu, fy40, fu40;

        public MatSteel(double fy, double fu, double fy40, double fu40)
        {
            this.fy = fy;
            this.fu = fu;
            this.fy40 = fy40;
            this.fu40 = fu40;
        }

        public double GetFy(double thickness) => thickness <= 0.04 ? fy : fy40;

        public double GetFu(double thickness) => thickness <= 0.04 ? fu : fu40;
    }
}
