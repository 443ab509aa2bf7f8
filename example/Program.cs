// Builds a small connection from the stand-in model of stubs/, runs every detailing job on it
// and prints what each found. Lengths in metres, stresses in pascals, forces in newtons.
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.Connections.Data.InternalForces;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Services.Setup.Steel.ECEN;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.Detailing;

// Arguments are fy and fu up to 0.04 thick, then fy and fu above that; both plates here (0.01 and
// 0.02) fall in the first band and read fy 235e6, fu 360e6.
var steel = new MatSteel(235e6, 360e6, 215e6, 360e6);
var flat = new CoordSystemMatrix(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
// Local X is global Y, local Y is global Z and AxisZ is global X, so local (1, 0, 0) lands at
// global (0, 1, 0) and the stiffener's normal lies in the flat end plate's plane.
var upright = new CoordSystemMatrix(new Point3D(0, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1), new Vector3D(1, 0, 0));
var setup = new ConnectionSetup
{
    DistanceDiameterEdge = 1.2, DistanceDiameterBetween = 2.2, DistanceDiameterBetweenBP = 4,
    SteelSetup = new SteelSetupECEN { GammaM0 = 1.0 },
};
var constraints = new DetailingConstraintsEN();

// End plate 0.2 x 0.1 x 0.01 with a bearing grid of three M16 bolts, the first one near the edge.
var corners = new[] { new Point3D(0, 0, 0), new Point3D(0.2, 0, 0), new Point3D(0.2, 0.1, 0), new Point3D(0, 0.1, 0) };
// The index (i + 1) % 4 wraps the last edge from (0, 0.1, 0) back to the first corner, closing the
// outline with four line segments.
var endPlate = new Plate
{
    UniqueId = 1, Name = "End plate", Thickness = 0.01, Material = steel, LCS = flat,
    Geometry = new Region3D(new PolyLine3D(corners.Select((p, i) => (ISegment3D)new LineSegment3D(p, corners[(i + 1) % 4])).ToList())),
};
var bolts = new[] { (0.015, 0.05), (0.045, 0.05), (0.15, 0.05) }.Select((p, i) => (IConnector)new Connector
{
    UniqueId = i + 1, PositionInGrid = new Point2D(p.Item1, p.Item2),
    Properties = new ConnectorProperties { Diameter = 0.016, BoreHole = 0.018, fu = 800e6 },
}).ToList();
var gridParts = new List<IOpenConnectorGridPart> { new ConnectorGridPart { Plate = endPlate } };
var grid = new ConnectorGrid { Id = 1, ApplyInteractionBolt = BoltShearType.Bearing, ConnectedParts = gridParts, Fasteners = bolts };
// Every bolt maps to the same flat system; ToDictionary throws if two bolts share a UniqueId.
var gridsLcs = bolts.ToDictionary(b => b.UniqueId, b => (IMatrix44)flat);
foreach (var bolt in bolts)
{
    // A fresh list per bolt keeps each printed block to that bolt's findings, while the full bolt
    // list, the bolt itself included, goes in as the list to compare.
    var boltChecks = new DetailingChecks();
    var boltData = new BoltDetailingData(bolt, bolts, setup, gridParts, gridsLcs, new ConnectorData { BoltsAndPreloadedBoltsGrids = new[] { grid } });
    new BoltDetailingCalculator(CodeType.EN, bolt, boltData, constraints, null, boltChecks).ExecuteChecks();
    Print($"BoltDetailingCalculator, bolt {bolt.UniqueId}", boltChecks);
}

// A 0.02 stiffener welded upright to the end plate by a double fillet of throat 0.003.
var stiffener = new Plate { UniqueId = 2, Name = "Stiffener", Thickness = 0.02, Material = steel, LCS = upright };
// Both thickness bands of this weld material give fu 470e6, so the weld's fu does not depend on
// the thickness asked for.
var weld = new Weld
{
    ConnectedParts = new List<IWeldable> { endPlate, stiffener }, WeldType = WeldTypeCode.DoubleFillet, Size = 0.003,
    Material = new MatSteel(420e6, 470e6, 420e6, 470e6),
};
// This one object goes both into WeldDetailingData and straight to the calculator, so the length
// and the factors come from one place.
var weldResData = new WeldCheckResData { Length = 0.2, BetaW = 0.8, GammaM0 = 1.0, GammaM2 = 1.25 };
var weldChecks = new DetailingChecks();
new WeldDetailingCalculatorEN(weld, new WeldDetailingData(weld, weldResData), constraints, weldResData, weldChecks).ExecuteChecks();
Print("WeldDetailingCalculatorEN", weldChecks);

// A pin with a 0.031 hole through the end plate, bearing 100 kN on it.
var pin = new Connector { UniqueId = 10, Properties = new ConnectorProperties { BoreHole = 0.031 } };
var pinResData = new PinCheckResData();
// Keyed by the end plate's UniqueId 1, the same plate the bearing geometry below refers to.
pinResData.PinBearingForcesByPlateID[endPlate.UniqueId] = 100000;
var bearing = new List<BearingGeometryDataEN> { new BearingGeometryDataEN { RelatedPlate = endPlate, BoltEdgeDist_e1 = 0.06, BoltEdgeDist_e2 = 0.04 } };
var pinChecks = new DetailingChecks();
new PinDetailingCalculatorEN(new PinDetailingData(pin, setup, gridParts, pinResData), constraints, pinChecks, bearing).ExecuteChecks();
Print("PinDetailingCalculatorEN", pinChecks);

// Bolt axial forces: bolt 1 pushed, bolt 2 pulled, bolt 3 unloaded.
var forces = new Dictionary<int, IList<BoltForce>>();
// A negative N is compression, so bolt 1 at -5000 is the only bolt pushed; keys 1 to 3 match the
// bolts' UniqueIds.
foreach (var (id, n) in new[] { (1, -5000.0), (2, 12000.0), (3, 0.0) })
{
    forces[id] = new List<BoltForce> { new BoltForce { N = n } };
}

var manager = new ConnectorsManager(bolts);
manager.SetForces(new BoltInternalForces { BoltsForces = forces });
Console.WriteLine("ConnectorsManager: bolts in compression: " + string.Join(", ", manager.GetConnectorsInCompression().Select(c => c.UniqueId)));

var ellipse = BearingCalculationHelper.GetDiscreteEllipsePolyline(flat, 0.05, 0.03);
var first = ellipse.Segments[0].StartPoint;
Console.WriteLine($"BearingCalculationHelper: ellipse of {ellipse.Segments.Count} segments from ({first.X}, {first.Y}, {first.Z})");

// A null Part or Limit prints as "-"; G5 keeps five significant digits, so 0.02159999 shows as
// 0.0216, and an empty list prints only the heading with "nothing found".
static void Print(string title, DetailingChecks checks)
{
    Console.WriteLine(title + (checks.Checks.Count == 0 ? ": nothing found" : ":"));
    foreach (var check in checks.Checks)
    {
        Console.WriteLine($"  {check.Rule}, part {check.Part ?? "-"}, limit {(check.Limit is double limit ? limit.ToString("G5") : "-")}");
    }
}
