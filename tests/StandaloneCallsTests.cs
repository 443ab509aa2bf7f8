/*
 * Calls single helpers directly, outside any calculator. These are the EN ductility thickness
 * limit, the choice of bolts in compression, the discretised ellipse polyline and the focal
 * distance on a bearing ellipse. Each test checks the numbers for a fixed input built with the
 * Model helpers.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.InternalForces;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;
using PrideZa.ConnectionCheck.Common;
using Xunit;
using static PrideZa.ConnectionCheck.Tests.Model;

namespace PrideZa.ConnectionCheck.Tests
{
    public class StandaloneCallsTests
    {
        [Fact]
        public void DuctilityLimit_FromBoltDiameterAndStrengths()
        {
            var part = Parts(RectPlate(10, 0.2, 0.1))[0];

            Assert.Equal(0.010628, new DetailingConstraintsEN().GetMaximumPlateThicknessConsideringDuctility(part, Bolt(1, 0, 0)), 6);
        }

        [Fact]
        public void ConnectorsManager_ReturnsKnownBoltsWithNoTension()
        {
            var bolts = new List<IConnector> { Bolt(1, 0, 0), Bolt(2, 0, 0), Bolt(3, 0, 0) };
            var forces = new Dictionary<int, IList<BoltForce>>();
            // Bolt 1 has N −5000, bolt 2 12000 and bolt 3 zero, and id 9 has forces but no bolt.
            // The expected 1 and 3 show that zero counts as compression and that unknown ids are
            // skipped.
            foreach (var (id, n) in new[] { (1, -5000.0), (2, 12000.0), (3, 0.0), (9, -1.0) })
            {
                forces[id] = new List<BoltForce> { new BoltForce { N = n } };
            }

            var manager = new ConnectorsManager(bolts);
            manager.SetForces(new BoltInternalForces { BoltsForces = forces });

            Assert.Equal(new[] { 1, 3 }, manager.GetConnectorsInCompression().Select(c => c.UniqueId));
        }

        [Fact]
        public void EllipsePolyline_ClosedAndPlacedByTheSystem()
        {
            // The ellipse has semi-axes 0.05 along the system's x and 0.03 along its y, centred at
            // (1, 2).
            var segments = BearingCalculationHelper.GetDiscreteEllipsePolyline(Lcs(1, 2), 0.05, 0.03).Segments;

            Assert.Equal(36, segments.Count);
            Assert.Equal((1.05, 2.0, 0.0), Round(segments[0].StartPoint));
            // 36 segments give 10 degrees each, so segment 9 starts at 90 degrees, on the minor
            // axis.
            Assert.Equal((1.0, 2.03, 0.0), Round(segments[9].StartPoint));
            // The closing segment ends on the very same point object the first one starts from.
            Assert.Same(segments[0].StartPoint, segments[35].EndPoint);
            Assert.Equal(52, BearingCalculationHelper.GetDiscreteEllipsePolyline(Lcs(1, 2), 0.05, 0.03, 7).Segments.Count);

            var turned = Lcs(1, 2, new Vector3D(0, 1, 0), new Vector3D(-1, 0, 0), new Vector3D(0, 0, 1));
            // This system's x axis runs along global y, so the first point moves to the major-axis
            // end above the centre.
            Assert.Equal((1.0, 2.05, 0.0), Round(BearingCalculationHelper.GetDiscreteEllipsePolyline(turned, 0.05, 0.03).Segments[0].StartPoint));
        }

        [Fact]
        public void BearingEllipse_DistanceIsMeasuredFromTheFocus()
        {
            // a 0.05 and b 0.03 put the focus c = 0.04 from the centre: the far vertex is a + c away,
            // the near one a - c, and across the focus the semi-latus rectum b²/a.
            var ellipse = new BearingEllipse { MajorSemiAxisLength = 0.05, MinorSemiAxisLength = 0.03 };

            // Angle 0 points to the far vertex, π to the near one, and π/2 runs across the focus.
            Assert.Equal(0.09, ellipse.GetDistanceToPointOnEllipse(0), 9);
            Assert.Equal(0.01, ellipse.GetDistanceToPointOnEllipse(System.Math.PI), 9);
            Assert.Equal(0.018, ellipse.GetDistanceToPointOnEllipse(System.Math.PI / 2), 9);
        }

        /// <summary>
        /// Rounds to nine places so that exact tuples compare equal despite floating-point error.
        /// </summary>
        private static (double, double, double) Round(IPoint3D p) => (System.Math.Round(p.X, 9), System.Math.Round(p.Y, 9), System.Math.Round(p.Z, 9));
    }
}
