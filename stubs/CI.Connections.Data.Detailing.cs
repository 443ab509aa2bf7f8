// Stand-in for the maker's framework: namespace CI.Connections.Data.Detailing.
using System.Collections.Generic;
using SyneLin.Connections.Commands.Detailing;
using SyneLin.Connections.Model;

namespace CI.Connections.Data.Detailing
{
    public enum DetailingRule
    {
        Bolt2BoltTooSmall,
        Bolt2EdgeTooSmall,
        MinimumPlateThicknessForBolts,
        PreloadedBoltsAndBearingBoltsUsedTogether,
        BearingBoltsAndWeldsUsedTogether,
        WeldCheckNotExecuted,
        WeldTooSmall,
        WeldTooBig,
        WeldTooShort,
        MinimumPlateThicknessForWelds,
        WeldMaximumUltimateStrength,
        WeldTooSmallRecommended,
        WeldTooSmallConsideringDuctility,
        PinMinimumClearEdgeDistance,
        PinMinimumClearEndDistance
    }

    /// <summary>One broken rule: which rule, for which part (null when none), and the limit value.</summary>
    public class DetailingCheck
    {
        public DetailingRule Rule { get; }
        public string Part { get; }
        public double? Limit { get; }

        public DetailingCheck(DetailingRule rule, string part, double? limit)
        {
            Rule = rule;
            Part = part;
            Limit = limit;
        }
    }

    public interface IDetailingChecks
    {
        void AppendDetailingCheck(DetailingCheck check);
    }

    public class DetailingChecks : IDetailingChecks, IDetailingChecksWeld
    {
        public IList<DetailingCheck> Checks { get; } = new List<DetailingCheck>();
        public bool IsPJPWeld { get; set; }
        public bool UseFilletWeldLegSize { get; set; }

        public void AppendDetailingCheck(DetailingCheck check)
        {
            Checks.Add(check);
        }
    }

    public static class DetailingCheckHelper
    {
        private static string PlateName(IOpenPlate plate) =>
            plate is IWeldable named && !string.IsNullOrEmpty(named.Name) ? named.Name : "Plate " + plate.UniqueId;

        public static DetailingCheck CreateCheckBolt2BoltTooSmall(IConnector connector, double limit) =>
            new DetailingCheck(DetailingRule.Bolt2BoltTooSmall, "Bolt " + connector.UniqueId, limit);

        public static DetailingCheck CreateCheckBolt2EgdeTooSmall(IOpenPlate plate, double limit) =>
            new DetailingCheck(DetailingRule.Bolt2EdgeTooSmall, PlateName(plate), limit);

        public static DetailingCheck CreateCheckMinimumPlateThicknessForBolts(IOpenPlate plate, double limit) =>
            new DetailingCheck(DetailingRule.MinimumPlateThicknessForBolts, PlateName(plate), limit);

        public static DetailingCheck CreateCheckPreloadedBoltsAndBearingBoltsUsedTogether() =>
            new DetailingCheck(DetailingRule.PreloadedBoltsAndBearingBoltsUsedTogether, null, null);

        public static DetailingCheck CreateCheckBearingBoltsAndWeldsUsedTogether() =>
            new DetailingCheck(DetailingRule.BearingBoltsAndWeldsUsedTogether, null, null);

        public static DetailingCheck CreateCheckWeldCheckNotExecuted() =>
            new DetailingCheck(DetailingRule.WeldCheckNotExecuted, null, null);

        public static DetailingCheck CreateCheckWeldTooSmall(double limit) =>
            new DetailingCheck(DetailingRule.WeldTooSmall, null, limit);

        public static DetailingCheck CreateCheckWeldTooBig(double limit) =>
            new DetailingCheck(DetailingRule.WeldTooBig, null, limit);

        public static DetailingCheck CreateCheckWeldTooShort(double limit) =>
            new DetailingCheck(DetailingRule.WeldTooShort, null, limit);

        public static DetailingCheck CreateCheckMinimumPlateThicknessForWelds(string partName, double limit) =>
            new DetailingCheck(DetailingRule.MinimumPlateThicknessForWelds, partName, limit);

        public static DetailingCheck CreateCheckWeldMaximumUltimateStrength(double limit) =>
            new DetailingCheck(DetailingRule.WeldMaximumUltimateStrength, null, limit);

        public static DetailingCheck CreateCheckWeldTooSmallRecommended(double limit) =>
            new DetailingCheck(DetailingRule.WeldTooSmallRecommended, null, limit);

        public static DetailingCheck CreateCheckWeldTooSmallConsideringDuctility(double limit) =>
            new DetailingCheck(DetailingRule.WeldTooSmallConsideringDuctility, null, limit);

        public static DetailingCheck CreateCheckPinMinimumClearEdgeDistance(IOpenPlate plate, double limit) =>
            new DetailingCheck(DetailingRule.PinMinimumClearEdgeDistance, PlateName(plate), limit);

        public static DetailingCheck CreateCheckPinMinimumClearEndDistance(IOpenPlate plate, double limit) =>
            new DetailingCheck(DetailingRule.PinMinimumClearEndDistance, PlateName(plate), limit);
    }
}
