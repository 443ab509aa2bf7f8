/*
 * Exposes one weld's sizes and geometry to the weld constraints. Each property is computed again
 * from the weld or its check result on every read.
 */
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using AnalysisModelCreatorConnection;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class WeldDetailingData : IWeldDetailingData
    {
        private IOpenWeld Weld { get; }
        private IBaseCheckResData BaseCheckResData { get; }

        public WeldDetailingData(IOpenWeld weld, IBaseCheckResData baseCheckResData)
        {
            Weld = weld;
            BaseCheckResData = baseCheckResData;
        }

        public double ThroatSize => Weld.Size;
        /// <summary>
        /// Weld.Size is the throat, and leg = throat × √2, so a throat of 4 gives a leg of 5.657.
        /// </summary>
        public double LegSize => Weld.Size * System.Math.Sqrt(2);
        public double ConnPartsMinThickness => GetConnectedPartsMinThickness();
        public double ConnPartsMaxThickness => GetConnectedPartsMaxThickness();
        public double WeldLength => GetWeldLength();

        public double ThicknessOfPlateConnectedByEdge => GetThicknessOfPlateConnectedByEdge();

        public bool IsWeldUsedInLapJoint => GetInformationIfWeldIsUsedInLapJoint();
        public bool IsWeldCircular => GetInformationIfWeldIsCircular();

        public WeldTypeCode WeldTypeCode => Weld.WeldType;

        private double GetConnectedPartsMinThickness()
        {
            return Weld.ConnectedParts.Min(p => p.Thickness);
        }

        private double GetConnectedPartsMaxThickness()
        {
            return Weld.ConnectedParts.Max(p => p.Thickness);
        }

        private bool GetInformationIfWeldIsUsedInLapJoint()
        {
            // A lap joint here is a non-PJP weld between two plates whose Z axes are collinear
            // within 0.001; if the first or second part is not a plate, the result is false.
            if (Weld.WeldType.HasFlag(WeldTypeCode.PJP)) return false;
            if (Weld.ConnectedParts[0] is not IPlate plate1) return false;
            if (Weld.ConnectedParts[1] is not IPlate plate2) return false;

            return GeomOperation.IsCollinear(plate1.LCS.AxisZ, plate2.LCS.AxisZ, 0.001);
        }

        private double GetThicknessOfPlateConnectedByEdge()
        {
            // The second connected part is taken as the one joined by its edge; this and the
            // lap-joint test expect at least two connected parts.
            var part = Weld.ConnectedParts[1];
            return part.Thickness;
        }

        private double GetWeldLength()
        {
            // The length comes from the check result, which must be an IWeldCheckResData.
            return (BaseCheckResData as IWeldCheckResData).Length;
        }

        private bool GetInformationIfWeldIsCircular()
        {
            // True if any connected plate is circular, which exempts the weld from the
            // minimum-length check.
            return Weld.ConnectedParts.Any(p => p is IPlate plate && plate.PartType == PartType.PT_CIRCLE);
        }
    }
}
