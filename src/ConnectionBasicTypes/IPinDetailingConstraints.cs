using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Code limits for pins; lengths in metres.
    /// </summary>
    public interface IPinDetailingConstraints
    {
        double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate);
        double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate);
    }
}
