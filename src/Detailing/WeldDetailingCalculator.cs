/*
 * Runs the weld detailing checks for one weld: fillet throat size against a minimum and a maximum,
 * minimum length, and minimum thickness of each connected part. Limits come from
 * WeldDetailingConstraints reading WeldDetailingData, and each failure appends an entry through
 * WeldDetailingChecks. Sizes are compared as throats, and GetConstraintFilletWeldSize turns a
 * throat limit back into the size the entry reports.
 */
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.Connections.Data.InternalForces;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Commands.Detailing;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using static AnalysisModelCreatorConnection.AnalysisModelCreatorOperations;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class WeldDetailingCalculator : IDetailingCalculator
    {
        protected IOpenWeld Weld { get; }
        protected IWeldDetailingData WeldDetailingData { get; }
        protected IWeldDetailingConstraints WeldDetailingConstraints { get; }
        protected IBaseCheckResData BaseCheckResData { get;}
        protected IDetailingChecks WeldDetailingChecks { get;}

        public WeldDetailingCalculator(IOpenWeld weld, IWeldDetailingData weldDetailingData,
            IWeldDetailingConstraints weldDetailingConstraints, IBaseCheckResData baseCheckResData,
            IDetailingChecks weldDetailingChecks)
        {
            Weld = weld;
            WeldDetailingData = weldDetailingData;
            WeldDetailingConstraints = weldDetailingConstraints;
            BaseCheckResData = baseCheckResData;
            WeldDetailingChecks = weldDetailingChecks;
        }

        /// <summary>
        /// CheckFilletWeldMaxUltimateStrength is not called here; it is protected, so derived
        /// calculators can call it.
        /// </summary>
        public virtual void ExecuteChecks()
        {
            CheckFilletWeldThroatSize();
            CheckFilletWeldMinLength();
            CheckMinimumPlateThickness();
        }

        private void CheckFilletWeldThroatSize()
        {
            // Leg limits become throats by dividing by √2; for example, a leg of 6 gives a throat
            // of 4.2426.
            var minThroat = WeldDetailingConstraints.GetWeldMinLegSize(WeldDetailingData) / System.Math.Sqrt(2);
            var maxThroat = WeldDetailingConstraints.GetWeldMaxLegSize(WeldDetailingData) / System.Math.Sqrt(2);

            // When the limits conflict, only a not-executed entry is added and the size is not
            // judged.
            if (minThroat > maxThroat)
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldCheckNotExecuted());
                return;
            }

            // The minimum is floored and the maximum ceiled at 5 decimals, which widens the band
            // slightly: a minimum of 3.5355339 becomes 3.53553, so a 3.53553 throat passes.
            // Returning after too small means small and big are never both reported.
            if (WeldDetailingData.ThroatSize < System.Math.Floor(minThroat * 100000) / 100000)
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooSmall(GetConstraintFilletWeldSize(minThroat)));
                return;
            }

            if (WeldDetailingData.ThroatSize > (System.Math.Ceiling(maxThroat * 100000) / 100000))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooBig(GetConstraintFilletWeldSize(maxThroat)));
            }
        }

        private void CheckFilletWeldMinLength()
        {
            var minWeldLength = WeldDetailingConstraints.GetWeldMinLength(WeldDetailingData);
            // Circular welds are exempt from the length minimum.
            if (!WeldDetailingData.IsWeldCircular && WeldDetailingData.WeldLength < minWeldLength)
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooShort(minWeldLength));
            }
        }

        private void CheckMinimumPlateThickness()
        {
            // Each connected part gets its own limit and, when thinner, its own entry, named by
            // GetNameForConnectedPart.
            foreach (var part in Weld.ConnectedParts)
            {
                double minimumWeldAttachedPlateThickness =
                    WeldDetailingConstraints.GetMinimumPlateThicknessForWelds(part);

                if (part.Thickness < minimumWeldAttachedPlateThickness)
                {
                    WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckMinimumPlateThicknessForWelds(GetNameForConnectedPart(part), minimumWeldAttachedPlateThickness));
                }
            }
        }

        protected void CheckFilletWeldMaxUltimateStrength()
        {
            // A part whose material is not IMatSteel counts as Fu 0 and so becomes the minimum.
            var fus = Weld.ConnectedParts.Select(x => (x.Material as IMatSteel)?.GetFu(x.Thickness) ?? 0);
            double minFu = fus.Min();
            // Reported only when the weld material's Fu exceeds the weakest part's Fu by more than
            // 1e-10.
            if (CI.Extension.IsGreater(GetWeldMaterialFu(Weld), minFu, 1e-10))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldMaximumUltimateStrength(minFu));
            }
        }

        /// <summary>
        /// Converts a throat limit to the size shown in the entry: PJP welds and setups that use
        /// leg size get throat × √2 (3.5355 becomes 5.0); otherwise the throat itself is returned.
        /// </summary>
        protected double GetConstraintFilletWeldSize(double throatSize)
        {
            var detailingChecksWeld = WeldDetailingChecks as IDetailingChecksWeld;
            if (detailingChecksWeld.IsPJPWeld)
            {
                return throatSize * System.Math.Sqrt(2);

            }

            if (detailingChecksWeld.UseFilletWeldLegSize)
            {
                return throatSize * System.Math.Sqrt(2);

            }
            return throatSize;
        }

        /// <summary>
        /// A part with a name uses it as is. An unnamed plate gets a name built from its assembly
        /// and sequence number, and an unnamed non-plate returns its empty or null name.
        /// </summary>
        private static string GetNameForConnectedPart(IWeldable part)
        {
            if (string.IsNullOrEmpty(part.Name))
            {
                var plate = part as IPlate;
                if (plate is not null)
                {
                    return ConnectedBeamTools.GetAssemblyNameCombinedWithShortPlateNameWithSequenceNumber(plate);
                }
            }

            return part.Name;
        }
    }
}
