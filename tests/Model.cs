/*
 * Builds small connections for the tests and runs the bolt detailing calculator over them. Plates,
 * bolts, grids and the setup come from plain factory methods. CheckBolts wraps the grids in one
 * ConnectorData and gives every bolt an identity coordinate system. It then runs one calculator
 * per bolt with its own DetailingChecks, so the findings of different bolts never mix.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Services.Setup.Steel.ECEN;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.Tests
{
    /// <summary>
    /// Builds small connections from the stand-in model; lengths in metres, stresses in pascals.
    /// </summary>
    internal static class Model
    {
        public static readonly MatSteel S235 = new MatSteel(235e6, 360e6, 215e6, 360e6);

        /// <summary>
        /// Places the system's origin at (x, y, 0) with the given axes; the overload below uses the
        /// global axes.
        /// </summary>
        public static IMatrix44 Lcs(double x, double y, Vector3D axisX, Vector3D axisY, Vector3D axisZ) =>
            new CoordSystemMatrix(new Point3D(x, y, 0), axisX, axisY, axisZ);

        public static IMatrix44 Lcs(double x = 0, double y = 0) =>
            Lcs(x, y, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));

        public static Point3D P(double x, double y) => new Point3D(x, y, 0);

        public static Plate Plate(int id, double thickness, params ISegment3D[] outline) => new Plate
        {
            UniqueId = id, Thickness = thickness, Material = S235,
            Geometry = new Region3D(new PolyLine3D(outline.ToList())),
        };

        /// <summary>
        /// Four straight sides run from the origin round to (width, height). Thickness defaults to
        /// 0.01, so only the thin-plate tests pass one.
        /// </summary>
        public static Plate RectPlate(int id, double width, double height, double thickness = 0.01) => Plate(id, thickness,
            new LineSegment3D(P(0, 0), P(width, 0)), new LineSegment3D(P(width, 0), P(width, height)),
            new LineSegment3D(P(width, height), P(0, height)), new LineSegment3D(P(0, height), P(0, 0)));

        /// <summary>
        /// Every bolt shares diameter 0.016, bore hole 0.018 and fu 800e6; only its id and its
        /// position in the grid differ.
        /// </summary>
        public static Connector Bolt(int id, double x, double y) => new Connector
        {
            UniqueId = id, PositionInGrid = new Point2D(x, y),
            Properties = new ConnectorProperties { Diameter = 0.016, BoreHole = 0.018, fu = 800e6 },
        };

        /// <summary>
        /// Edge distance 1.2, spacing 2.2 and base-plate spacing 4 are multiples of the bolt size.
        /// GammaM0 1.0 leaves forces and stresses unchanged when they are divided by it.
        /// </summary>
        public static ConnectionSetup Setup() => new ConnectionSetup
        {
            DistanceDiameterEdge = 1.2, DistanceDiameterBetween = 2.2, DistanceDiameterBetweenBP = 4,
            SteelSetup = new SteelSetupECEN { GammaM0 = 1.0 },
        };

        public static IList<IOpenConnectorGridPart> Parts(params IOpenPlate[] plates) =>
            plates.Select(p => (IOpenConnectorGridPart)new ConnectorGridPart { Plate = p }).ToList();

        public static ConnectorGrid Grid(int id, BoltShearType shearType, IOpenPlate[] plates, params Connector[] bolts) => new ConnectorGrid
        {
            Id = id, ApplyInteractionBolt = shearType, ConnectedParts = Parts(plates), Fasteners = bolts.ToList<IConnector>(),
        };

        /// <summary>
        /// Runs BoltDetailingCalculator for every bolt of every grid, as the program does, and
        /// returns what each bolt found, by bolt UniqueId.
        /// </summary>
        public static Dictionary<int, IList<DetailingCheck>> CheckBolts(bool isAnchor, params ConnectorGrid[] grids)
        {
            var connectorData = new ConnectorData { BoltsAndPreloadedBoltsGrids = grids };
            // ToDictionary throws if two grids share a bolt UniqueId, so ids must be unique across
            // all the grids passed in.
            var gridsLcs = grids.SelectMany(g => g.Fasteners).ToDictionary(b => b.UniqueId, b => Lcs());
            var found = new Dictionary<int, IList<DetailingCheck>>();
            foreach (var grid in grids)
            {
                foreach (var bolt in grid.Fasteners)
                {
                    // Each bolt gets only its own grid's fasteners and parts, together with a
                    // freshly built Setup.
                    var data = new BoltDetailingData(bolt, grid.Fasteners, Setup(), grid.ConnectedParts, gridsLcs, connectorData, isAnchor);
                    var checks = new DetailingChecks();
                    new BoltDetailingCalculator(CodeType.EN, bolt, data, new DetailingConstraintsEN(), null, checks).ExecuteChecks();
                    found[bolt.UniqueId] = checks.Checks;
                }
            }

            return found;
        }
    }
}
