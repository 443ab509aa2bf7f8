namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Marks the detailing limits of one design code.
    /// </summary>
    public interface IDetailingConstraints
    {
    }
}
