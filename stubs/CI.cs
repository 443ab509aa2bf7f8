// Stand-in for the maker's framework: namespace CI.
namespace CI
{
    public static class Extension
    {
        /// <summary>True when a exceeds b by more than the tolerance.</summary>
        public static bool IsGreater(double a, double b, double tolerance)
        {
            return a - b > tolerance;
        }
    }
}
