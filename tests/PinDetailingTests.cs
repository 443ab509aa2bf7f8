/*
 * Runs the EN pin detailing calculator on one pin with a 0.031 bore hole and asserts the clear
 * edge and end distance findings for each plate. Each BearingGeometryDataEN carries its plate with
 * its e1 and e2, and PinCheckResData carries the bearing force by plate id. The expected limits
 * are the force over 2 × thickness × 235e6, plus one third of the hole for the edge or two thirds
 * for the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing;
using Xunit;
using static PrideZa.ConnectionCheck.Tests.Model;

namespace PrideZa.ConnectionCheck.Tests
{
    public class PinDetailingTests
    {
        private static readonly Connector Pin = new Connector { UniqueId = 1, Properties = new ConnectorProperties { BoreHole = 0.031 } };

        private static IList<DetailingCheck> Run(object steelSetup, PinCheckResData resData, params BearingGeometryDataEN[] bearing)
        {
            var setup = Setup();
            setup.SteelSetup = steelSetup;
            // Parts are built from the bearing entries, so parts and bearing data stay in the same
            // order.
            var plates = bearing.Select(b => b.RelatedPlate).ToArray();
            var checks = new DetailingChecks();
            new PinDetailingCalculatorEN(new PinDetailingData(Pin, setup, Parts(plates), resData), new DetailingConstraintsEN(), checks, bearing).ExecuteChecks();
            return checks.Checks;
        }

        private static IList<DetailingCheck> Run(PinCheckResData resData, params BearingGeometryDataEN[] bearing) =>
            Run(Setup().SteelSetup, resData, bearing);

        /// <summary>
        /// Every bearing entry gets a fresh 0.2 by 0.1 plate, 0.01 thick, which is the t in the
        /// expected limits.
        /// </summary>
        private static BearingGeometryDataEN Bearing(int plateId, double e1, double e2) =>
            new BearingGeometryDataEN { RelatedPlate = RectPlate(plateId, 0.2, 0.1), BoltEdgeDist_e1 = e1, BoltEdgeDist_e2 = e2 };

        private static PinCheckResData Forces(params (int plate, double force)[] forces)
        {
            var resData = new PinCheckResData();
            foreach (var (plate, force) in forces)
            {
                // A plate without an entry gets no force, which leaves only the hole term in its
                // limits.
                resData.PinBearingForcesByPlateID[plate] = force;
            }

            return resData;
        }

        [Fact]
        public void Job_ReportsClearEdgeDistanceOnly()
        {
            var check = Run(Forces((10, 100000)), Bearing(10, 0.06, 0.04)).Single();

            Assert.Equal((DetailingRule.PinMinimumClearEdgeDistance, "Plate 10"), (check.Rule, check.Part));
            Assert.Equal(100000 / (2 * 0.01 * 235e6) + 0.031 / 3, check.Limit.Value, 9);
        }

        [Fact]
        public void EndDistance_FailsWhenShort()
        {
            var checks = Run(Forces((10, 100000)), Bearing(10, 0.05, 0.04));

            // The force term 100000 / (2 × 0.01 × 235e6) = 0.021277, plus 2 × 0.031 / 3 =
            // 0.020667, gives 0.04194. With e1 0.06 there was no end-distance entry; with 0.05
            // there is one.
            Assert.Equal(0.04194, checks.Single(c => c.Rule == DetailingRule.PinMinimumClearEndDistance).Limit.Value, 5);
        }

        [Fact]
        public void EachPlate_UsesItsOwnBearingDataAndForce_OrOnlyTheHoleWithoutForce()
        {
            // Only plate 10 has a force, so plate 11 gets hole-only limits for both distances.
            var checks = Run(Forces((10, 100000)), Bearing(10, 0.06, 0.04), Bearing(11, 0.02, 0.02));

            Assert.Equal(new[] { (DetailingRule.PinMinimumClearEdgeDistance, "Plate 10"), (DetailingRule.PinMinimumClearEdgeDistance, "Plate 11"), (DetailingRule.PinMinimumClearEndDistance, "Plate 11") },
                checks.Select(c => (c.Rule, c.Part)));
            Assert.Equal(0.031 / 3, checks[1].Limit.Value, 9);
            Assert.Equal(2 * 0.031 / 3, checks[2].Limit.Value, 9);
        }

        [Fact]
        public void NonEnSteelSetup_Throws()
        {
            // A plain object given as the steel setup makes the EN calculator throw
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => Run(new object(), Forces(), Bearing(10, 0.06, 0.04)));
        }
    }
}
