/*
 * Runs the weld detailing calculators on a single weld between two plates that have only a
 * thickness, a material and a coordinate system, then asserts the rules and limits found. Run uses
 * WeldDetailingCalculatorEN by default or the generic WeldDetailingCalculator when asked. It
 * always passes the same result data and can report sizes as leg length. Flat beside Upright is
 * used as a T joint, and two Flat plates as a lap joint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing;
using Xunit;
using static PrideZa.ConnectionCheck.Tests.Model;

namespace PrideZa.ConnectionCheck.Tests
{
    public class WeldDetailingTests
    {
        private static readonly IMatrix44 Flat = Lcs();
        /// <summary>
        /// Its z axis runs along global x, so an Upright plate stands at right angles to a Flat
        /// one.
        /// </summary>
        private static readonly IMatrix44 Upright = Lcs(0, 0, new Vector3D(0, 1, 0), new Vector3D(0, 0, 1), new Vector3D(1, 0, 0));

        private static Plate WeldPlate(int id, double thickness, IMatrix44 lcs, string name = "Plate") =>
            new Plate { UniqueId = id, Name = name, Thickness = thickness, Material = S235, LCS = lcs };

        /// <summary>Double fillet joining the plates, weld material fu 470e6.</summary>
        private static Weld Weld(double throat, params Plate[] plates) => new Weld
        {
            ConnectedParts = plates.ToList<IWeldable>(), WeldType = WeldTypeCode.DoubleFillet, Size = throat,
            Material = new MatSteel(420e6, 470e6, 420e6, 470e6),
        };

        private static Weld TJoint(double throat) => Weld(throat, WeldPlate(1, 0.01, Flat), WeldPlate(2, 0.02, Upright));

        private static IList<DetailingCheck> Run(Weld weld, bool generic = false, bool legSize = false)
        {
            var resData = new WeldCheckResData { Length = 0.2, BetaW = 0.8, GammaM0 = 1.0, GammaM2 = 1.25 };
            var data = new WeldDetailingData(weld, resData);
            var checks = new DetailingChecks { UseFilletWeldLegSize = legSize };
            // Data and checks are rebuilt on every call, so a weld changed between runs is read
            // afresh.
            if (generic)
            {
                new WeldDetailingCalculator(weld, data, new DetailingConstraintsEN(), resData, checks).ExecuteChecks();
            }
            else
            {
                new WeldDetailingCalculatorEN(weld, data, new DetailingConstraintsEN(), resData, checks).ExecuteChecks();
            }

            return checks.Checks;
        }

        private static double Limit(IList<DetailingCheck> checks, DetailingRule rule) => checks.Single(c => c.Rule == rule).Limit.Value;

        [Fact]
        public void Job_TJointReportsRecommendedDuctilityAndUltimateStrength()
        {
            var checks = Run(TJoint(0.003));

            Assert.Equal(new[] { DetailingRule.WeldTooSmallRecommended, DetailingRule.WeldTooSmallConsideringDuctility, DetailingRule.WeldMaximumUltimateStrength },
                checks.Select(c => c.Rule));
            // √20 / 1000 − 0.0005 is √20 millimetres less 0.5 millimetres, where 20 matches the
            // 0.02 plate in millimetres. The 0.003 throat falls under it.
            Assert.Equal(Math.Sqrt(20) / 1000 - 0.0005, checks[0].Limit.Value, 9);
            Assert.Equal(0.006629, checks[1].Limit.Value, 6);
            Assert.Equal(360e6, checks[2].Limit);
        }

        [Fact]
        public void TooSmall_ReportsMinimumOnlyAndAsLegWhenAsked()
        {
            // A 0.002 throat is under the 0.003 minimum, and in that case the recommended size is
            // not reported.
            var checks = Run(TJoint(0.002));
            Assert.Equal(0.003, Limit(checks, DetailingRule.WeldTooSmall), 9);
            Assert.DoesNotContain(checks, c => c.Rule == DetailingRule.WeldTooSmallRecommended);

            // Reported as a leg length, the same minimum becomes the throat value times √2.
            Assert.Equal(0.003 * Math.Sqrt(2), Limit(Run(TJoint(0.002), legSize: true), DetailingRule.WeldTooSmall), 9);
        }

        [Fact]
        public void Ductility_OneSidedDoublesAndSecondPartEndTakesSecondPartOnly()
        {
            // The plate thicknesses are swapped from TJoint. A one-sided fillet doubles the
            // ductility limit, and SecondPartEnd placement brings it back to the single value.
            var weld = Weld(0.003, WeldPlate(1, 0.02, Flat), WeldPlate(2, 0.01, Upright));
            weld.WeldType = WeldTypeCode.Fillet;
            Assert.Equal(2 * 0.006629, Limit(Run(weld), DetailingRule.WeldTooSmallConsideringDuctility), 5);

            weld.Placement = WeldLinePlacemet.SecondPartEnd;
            Assert.Equal(0.006629, Limit(Run(weld), DetailingRule.WeldTooSmallConsideringDuctility), 5);
        }

        [Fact]
        public void LapJoint_CappedByEdgePlateOrNotExecuted()
        {
            var checks = Run(Weld(0.006, WeldPlate(1, 0.01, Flat), WeldPlate(2, 0.008, Flat)));
            // Both plates are Flat. The limit 0.008 / √2 ≈ 0.00566 is the thinner plate's
            // thickness expressed as a throat, and the 0.006 throat exceeds it.
            Assert.Equal(0.008 / Math.Sqrt(2), Limit(checks, DetailingRule.WeldTooBig), 9);

            checks = Run(Weld(0.006, WeldPlate(1, 0.01, Flat), WeldPlate(2, 0.003, Flat)));
            Assert.Contains(checks, c => c.Rule == DetailingRule.WeldCheckNotExecuted);
            Assert.DoesNotContain(checks, c => c.Rule is DetailingRule.WeldTooBig or DetailingRule.WeldTooSmall);
        }

        [Fact]
        public void ThinPlate_NamedByPlateOrBeamAndHollowSectionsAllowThinner()
        {
            var named = WeldPlate(2, 0.003, Upright, "Stiffener");
            // The 0.003 plate is under the 0.004 limit, and the finding is named by the plate's
            // own Name when it has one.
            var check = Run(Weld(0.003, WeldPlate(1, 0.01, Flat), named), generic: true).Single();
            Assert.Equal((DetailingRule.MinimumPlateThicknessForWelds, "Stiffener", 0.004), (check.Rule, check.Part, check.Limit.Value));

            var unnamed = WeldPlate(2, 0.003, Upright, null);
            unnamed.Assembly = new ConnectedBeam { Name = "B1" };
            // Without a name, the part is shown as the beam name, "-P" and the plate id. A
            // hollow-section beam removes the thickness finding altogether.
            Assert.Equal("B1-P2", Run(Weld(0.003, WeldPlate(1, 0.01, Flat), unnamed), generic: true).Single().Part);

            unnamed.Assembly = new ConnectedBeam { Name = "B1", HollowSection = true };
            Assert.Empty(Run(Weld(0.003, WeldPlate(1, 0.01, Flat), unnamed), generic: true));
        }

        [Fact]
        public void Generic_RunsOnlySizeLengthAndThicknessRules()
        {
            // The same T joint that gives three EN findings gives none here.
            Assert.Empty(Run(TJoint(0.003), generic: true));
        }
    }
}
