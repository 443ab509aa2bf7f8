namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Code limits for bolts; lengths in metres.
    /// </summary>
    public interface IBoltDetailingConstraints
    {
        double GetMinimumBolt2EdgeDistance(IBoltDetailingData boltDetailingData);
        double GetMinimumPlateThicknessForBolts();
        double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData);
        double GetBolt2BoltSpacingDiameter(IBoltDetailingData boltDetailingData);
    }
}
