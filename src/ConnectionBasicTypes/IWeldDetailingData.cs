namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// What the weld rules read of one weld; lengths in metres.
    /// </summary>
    public interface IWeldDetailingData
    {
        double ThroatSize { get; }
        double WeldLength { get; }
        double ConnPartsMaxThickness { get; }
        double ThicknessOfPlateConnectedByEdge { get; }
        bool IsWeldUsedInLapJoint { get; }
        bool IsWeldCircular { get; }
    }
}
