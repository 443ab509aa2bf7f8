namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A calculator that runs its detailing rules and appends every broken one to its checks.
    /// </summary>
    public interface IDetailingCalculator
    {
        void ExecuteChecks();
    }
}
