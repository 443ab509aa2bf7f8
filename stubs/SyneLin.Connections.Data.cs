// Stand-in for the maker's framework: namespace SyneLin.Connections.Data.
using System;

namespace SyneLin.Connections.Data
{
    [Flags]
    public enum WeldTypeCode
    {
        None = 0,
        Fillet = 1,
        DoubleFillet = 2,
        PJP = 4
    }

    public static class WeldTypeCodeExtensions
    {
        public static bool IsOneSideFillet(this WeldTypeCode weldType) => weldType.HasFlag(WeldTypeCode.Fillet);
    }

    public enum WeldLinePlacemet
    {
        Default,
        SecondPartEnd
    }

    public enum PartType
    {
        PT_RECT,
        PT_CIRCLE
    }

    public enum BoltShearType
    {
        Bearing,
        PreLoadedBolt
    }
}
