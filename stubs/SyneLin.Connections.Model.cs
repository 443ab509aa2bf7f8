// Stand-in for the maker's framework: namespace SyneLin.Connections.Model.
using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>Lengths in metres, strength in pascals.</summary>
    public class ConnectorProperties
    {
        public double BoreHole { get; set; }
        public double Diameter { get; set; }
        public double fu { get; set; }
    }

    public interface IConnector
    {
        int UniqueId { get; }
        Point2D PositionInGrid { get; }
        ConnectorProperties Properties { get; }
    }

    public class Connector : IConnector
    {
        public int UniqueId { get; set; }
        public Point2D PositionInGrid { get; set; }
        public ConnectorProperties Properties { get; set; }
    }

    public interface IWeldable
    {
        int UniqueId { get; }
        string Name { get; }
        double Thickness { get; }
        IMaterial Material { get; }
    }

    public interface IPlate : IWeldable
    {
        IMatrix44 LCS { get; }
        PartType PartType { get; }
        /// <summary>What the plate belongs to, such as an IConnectedBeam.</summary>
        object Assembly { get; }
    }

    public interface IOpenPlate
    {
        int UniqueId { get; }
        double Thickness { get; }
        Region3D Geometry { get; }
        IList<IWeld> MyWelds { get; }
    }

    public class Plate : IOpenPlate, IPlate
    {
        public int UniqueId { get; set; }
        public string Name { get; set; }
        public double Thickness { get; set; }
        public IMaterial Material { get; set; }
        public IMatrix44 LCS { get; set; }
        public PartType PartType { get; set; }
        public object Assembly { get; set; }
        public Region3D Geometry { get; set; }
        public IList<IWeld> MyWelds { get; set; } = new List<IWeld>();
    }

    public interface IConnectedBeam
    {
        string Name { get; }
        bool IsHollowSection();
    }

    public class ConnectedBeam : IConnectedBeam
    {
        public string Name { get; set; }
        public bool HollowSection { get; set; }

        public bool IsHollowSection() => HollowSection;
    }

    public interface IWeld
    {
        IList<IWeldable> ConnectedParts { get; }
    }

    public interface IOpenWeld : IWeld
    {
        WeldTypeCode WeldType { get; }
        WeldLinePlacemet Placement { get; }
        /// <summary>Throat size.</summary>
        double Size { get; }
        /// <summary>The weld's own material, which gives its fu.</summary>
        IMaterial Material { get; }
    }

    public class Weld : IOpenWeld
    {
        public IList<IWeldable> ConnectedParts { get; set; }
        public WeldTypeCode WeldType { get; set; }
        public WeldLinePlacemet Placement { get; set; }
        public double Size { get; set; }
        public IMaterial Material { get; set; }
    }

    public interface IOpenConnectorGridPart
    {
        IOpenPlate Plate { get; }
    }

    public class ConnectorGridPart : IOpenConnectorGridPart
    {
        public IOpenPlate Plate { get; set; }
    }

    public interface IOpenConnectorGrid
    {
        int Id { get; }
        BoltShearType ApplyInteractionBolt { get; }
        IList<IOpenConnectorGridPart> ConnectedParts { get; }
        IList<IConnector> Fasteners { get; }
    }

    public class ConnectorGrid : IOpenConnectorGrid
    {
        public int Id { get; set; }
        public BoltShearType ApplyInteractionBolt { get; set; }
        public IList<IOpenConnectorGridPart> ConnectedParts { get; set; }
        public IList<IConnector> Fasteners { get; set; }
    }

    public interface IBaseCheckResData
    {
    }

    public interface IWeldCheckResData : IBaseCheckResData
    {
        double Length { get; }
    }

    public interface IWeldFormulasContext
    {
        double BetaW { get; }
        double GammaM0 { get; }
        double GammaM2 { get; }
    }

    public class WeldCheckResData : IWeldCheckResData, IWeldFormulasContext
    {
        public double Length { get; set; }
        public double BetaW { get; set; }
        public double GammaM0 { get; set; }
        public double GammaM2 { get; set; }
    }

    public interface IPinCheckResData
    {
        /// <summary>Bearing force in newtons by plate UniqueId.</summary>
        IDictionary<int, double> PinBearingForcesByPlateID { get; }
    }

    public class PinCheckResData : IPinCheckResData
    {
        public IDictionary<int, double> PinBearingForcesByPlateID { get; } = new Dictionary<int, double>();
    }
}
