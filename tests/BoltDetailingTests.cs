/*
 * Asserts which bolt detailing rules each bolt breaks, which part each finding names and what
 * limit it reports, by running Model.CheckBolts over grids built from the Model helpers. The
 * limits follow from Model.Setup and Model.Bolt. Spacing is 2.2 times the 0.018 bore hole and edge
 * distance is 1.2 times it. For anchors, spacing is 4 times the 0.016 diameter.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;
using static PrideZa.ConnectionCheck.Tests.Model;

namespace PrideZa.ConnectionCheck.Tests
{
    public class BoltDetailingTests
    {
        /// <summary>
        /// Select keeps the calculator's order, so comparing the result with an array also asserts
        /// that order.
        /// </summary>
        private static IEnumerable<DetailingRule> Rules(IList<DetailingCheck> checks) => checks.Select(c => c.Rule);

        [Fact]
        public void Job_ReportsSpacingAndEdgeDistancePerBolt()
        {
            var plate = RectPlate(10, 0.2, 0.1);
            // All bolts sit on y 0.05 of a 0.2 by 0.1 plate. Bolt 1 is 0.015 from the left edge,
            // under 1.2 × 0.018 = 0.0216, and 0.03 from bolt 2, under 2.2 × 0.018 = 0.0396. Bolt 3
            // is 0.105 from bolt 2 and 0.05 from the right edge, so it finds nothing.
            var found = CheckBolts(false, Grid(1, BoltShearType.Bearing, new[] { plate }, Bolt(1, 0.015, 0.05), Bolt(2, 0.045, 0.05), Bolt(3, 0.15, 0.05)));

            Assert.Collection(found[1],
                c => { Assert.Equal(DetailingRule.Bolt2BoltTooSmall, c.Rule); Assert.Equal("Bolt 2", c.Part); Assert.Equal(0.0396, c.Limit.Value, 10); },
                c => { Assert.Equal(DetailingRule.Bolt2EdgeTooSmall, c.Rule); Assert.Equal("Plate 10", c.Part); Assert.Equal(0.0216, c.Limit.Value, 10); });
            // Bolt 2 is 0.045 from the edge, so it reports only the spacing, and that finding
            // names the other bolt.
            Assert.Equal(new[] { DetailingRule.Bolt2BoltTooSmall }, Rules(found[2]));
            Assert.Equal("Bolt 1", found[2][0].Part);
            Assert.Empty(found[3]);
        }

        [Fact]
        public void ThinPlate_EveryBoltReportsIt()
        {
            var plate = RectPlate(10, 0.2, 0.1, 0.0005);
            var found = CheckBolts(false, Grid(1, BoltShearType.Bearing, new[] { plate }, Bolt(1, 0.015, 0.05), Bolt(2, 0.045, 0.05), Bolt(3, 0.15, 0.05)));

            Assert.All(found.Values, checks => Assert.Equal(0.00075, checks.Single(c => c.Rule == DetailingRule.MinimumPlateThicknessForBolts).Limit));
        }

        [Fact]
        public void GridRules_PreloadedBesideBearingAndBearingBesideWeld_OnceEachAndNeverForAnchors()
        {
            var a = RectPlate(10, 0.2, 0.1);
            var b = RectPlate(11, 0.2, 0.1);
            var weld = new Weld { ConnectedParts = new List<IWeldable> { a, b } };
            a.MyWelds.Add(weld);
            b.MyWelds.Add(weld);
            var preloaded = Grid(1, BoltShearType.PreLoadedBolt, new[] { a, b }, Bolt(1, 0.05, 0.05));
            var bearing = Grid(2, BoltShearType.Bearing, new[] { b, a }, Bolt(2, 0.15, 0.05));

            // Both bolts are 0.05 or more from every edge, so only the grid rules are expected.
            // The preloaded grid reports being mixed with bearing bolts, and the bearing grid
            // reports being mixed with the weld.
            var found = CheckBolts(false, preloaded, bearing);
            Assert.Equal(new[] { DetailingRule.PreloadedBoltsAndBearingBoltsUsedTogether }, Rules(found[1]));
            Assert.Equal(new[] { DetailingRule.BearingBoltsAndWeldsUsedTogether }, Rules(found[2]));

            Assert.All(CheckBolts(true, preloaded, bearing).Values, Assert.Empty);
        }

        [Fact]
        public void Anchors_SpacingUsesShankDiameterTimesBasePlateMultiple()
        {
            var plate = RectPlate(10, 0.2, 0.1);
            var found = CheckBolts(true, Grid(1, BoltShearType.Bearing, new[] { plate }, Bolt(1, 0.05, 0.05), Bolt(2, 0.11, 0.05)));

            // The two bolts are 0.06 apart, under 4 × 0.016 = 0.064, and each is 0.05 or more from
            // every edge.
            Assert.Equal(0.064, found[1].Single().Limit);
        }

        [Fact]
        public void CircularPlate_EdgeDistanceFromRadius()
        {
            var circle = Plate(10, 0.01,
                new ArcSegment3D(P(0.1, 0), P(0, 0.1), P(-0.1, 0)), new ArcSegment3D(P(-0.1, 0), P(0, -0.1), P(0.1, 0)));
            // Bolt 1 is √(0.06² + 0.06²) ≈ 0.0849 from the centre, which leaves 0.0151 to the rim.
            // Bolt 2 is 0.05 from both the centre and the rim.
            var found = CheckBolts(false, Grid(1, BoltShearType.Bearing, new[] { circle }, Bolt(1, 0.06, 0.06), Bolt(2, -0.03, -0.04)));

            Assert.Equal(new[] { DetailingRule.Bolt2EdgeTooSmall }, Rules(found[1]));
            Assert.Empty(found[2]);
        }

        [Fact]
        public void ArcInOutline_DistanceMeasuredOnItsTenChords()
        {
            // The end of the plate is a half circle of radius 0.0218 round the bolt: the arc itself
            // is far enough (0.0216), its chords are 0.0218 x cos 9 deg = 0.02153 away.
            const double r = 0.0218;
            var plate = Plate(10, 0.01,
                new LineSegment3D(P(0, 0), P(0.1, 0)), new ArcSegment3D(P(0.1, 0), P(0.1 + r, r), P(0.1, 2 * r)),
                new LineSegment3D(P(0.1, 2 * r), P(0, 2 * r)), new LineSegment3D(P(0, 2 * r), P(0, 0)));
            // Splitting the half circle into ten chords gives 18 degrees per chord.
            var found = CheckBolts(false, Grid(1, BoltShearType.Bearing, new[] { plate }, Bolt(1, 0.1, r)));

            Assert.Equal(new[] { DetailingRule.Bolt2EdgeTooSmall }, Rules(found[1]));
        }
    }
}
