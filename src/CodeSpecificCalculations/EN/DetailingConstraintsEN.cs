/*
 * Supplies EN 1993-1-8 detailing limits for bolts, welds and pins as plain functions of the data
 * passed in. Lengths are in metres and strengths come from the steel material at the part's
 * thickness. Several results depend only on fixed constants. The two pin distances share one
 * bearing-force term and add a different fraction of the bore hole to it.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
	using CI.Services.Setup.Steel.ECEN;
	using CI.StructModel.Libraries.Material;
	using ConnectionBasicTypes;
	using ConnectionCheck.Detailing;
	using SyneLin.Connections.Model;
	using System;

	/// <summary>
	/// Checks for detailing according to EN 1993-1-8
	/// </summary>
	public class DetailingConstraintsEN : IDetailingConstraints, IBoltDetailingConstraints, IWeldDetailingConstraints, IPinDetailingConstraints
	{
		/// <inheritdoc/>
		public double GetMinimumBolt2EdgeDistance(IBoltDetailingData boltDetailingData)
		{
			// The distance is a setup coefficient times the bore hole, e.g. 1.2 × 0.018 = 0.0216
			// m.
			return boltDetailingData.ConnectionSetup.DistanceDiameterEdge * boltDetailingData.Connector.Properties.BoreHole;
		}

		/// <exception cref="NotImplementedException"></exception>
		public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(IBoltDetailingData boltDetailingData, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			throw new NotImplementedException("DetailingConstraintsEN - not implemented constraint");
		}

		/// <inheritdoc/>
		/// <remarks> minimum plate thickness 0.75 mm </remarks>
		public double GetMinimumPlateThicknessForBolts()
		{
			return 0.00075;
		}

		public double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector)
		{
			// A plate whose material is not steel gets fy = 0.
			double fy = (((IWeldable)plate.Plate).Material as IMatSteel)?.GetFy(((IWeldable)plate.Plate).Thickness) ?? 0;
			// t = 0.36·d·√(fu/fy). For example, d = 0.02, fu = 800 MPa and fy = 235 MPa give 0.36
			// × 0.02 × 1.845 ≈ 0.0133 m.
			return 0.36 * connector.Properties.Diameter * Math.Sqrt(connector.Properties.fu / fy);
		}

		/// <summary>
		/// Based on GetWeldMinimumLegSize in CI.
		/// 0.003*Sqrt(2) based on EN CEN/TS 1993-1-8-2005
		/// </summary>
		public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
		{
			// The input is ignored. The result, about 4.24 mm of leg, becomes a 3 mm throat when
			// WeldDetailingCalculatorEN divides it by √2.
			double minLegSize = 0.003;
			return minLegSize * Math.Sqrt(2);
		}

		/// <summary>
		/// <para> The maximum leg size which determines whether the weld is used in lap joint </para>
		/// </summary>
		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
		{
			// In a lap joint the leg may not exceed the thickness of the plate welded along its
			// edge. Otherwise there is no upper limit.
			if (weldDetailingData.IsWeldUsedInLapJoint)
			{
				return weldDetailingData.ThicknessOfPlateConnectedByEdge;
			}

			return double.MaxValue;
		}

		/// <summary>
		/// Based on GetWeldMinimumLength in CI.
		/// </summary>
		public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
		{
			// A result of zero means no minimum length is enforced.
			return 0;
		}

		/// <summary>
		/// Based on GetFilletWeldRecommendedMinThroatSize in CI.
		/// Based on EN 1993-1-8:2005 article 4.5.2-(1).
		/// </summary>
		public double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData)
		{
			// The formula works in millimetres, so the value is converted to mm and back. For
			// example, 0.016 m gives √16 − 0.5 = 3.5 mm, which returns as 0.0035 m.
			double t = weldDetailingData.ConnPartsMaxThickness * 1000;
			return (Math.Sqrt(t) - 0.5) / 1000;
		}

		/// <summary>
		/// Based on EN CEN/TS 1993-1-8-2005
		/// </summary>
		public double GetFilletWeldMinThroatSizeConsideringDuctility(IWeldable connectedPart, IWeldFormulasContext weldCheckResData)
		{
			double fy = (connectedPart.Material as IMatSteel)?.GetFy(connectedPart.Thickness) ?? 0;
			double fu = (connectedPart.Material as IMatSteel)?.GetFu(connectedPart.Thickness) ?? 0;
			// The factor 1.1·fy/fu is capped at 1.
			var sigmaSupplement = 1.1 * fy / fu;
			// For example, t = 0.01, βw = 0.8, γM2 = 1.25, γM0 = 1, fy = 235 and fu = 360 give
			// 0.004616 × 0.718 ≈ 0.0033 m.
			return connectedPart.Thickness * weldCheckResData.BetaW * weldCheckResData.GammaM2 * fy /
				(Math.Sqrt(2) * fu * weldCheckResData.GammaM0) * Math.Min(1, sigmaSupplement);
		}

		public double GetMinimumPlateThicknessForWelds(IWeldable connectedPart)
		{
			// Only a plate belonging to a hollow-section connected beam gets 2.5 mm. Every other
			// part gets 4 mm.
			if (connectedPart is IPlate plate && plate.Assembly is IConnectedBeam connectedBeam)
			{
				return connectedBeam.IsHollowSection() ? 0.0025 : 0.004;
			}

			return 0.004;
		}

		public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
		{
			// Anchors use the base-plate spacing coefficient.
			return boltDetailingData.IsAnchor ? boltDetailingData.ConnectionSetup.DistanceDiameterBetweenBP : boltDetailingData.ConnectionSetup.DistanceDiameterBetween;
		}

		public double GetBolt2BoltSpacingDiameter(IBoltDetailingData boltDetailingData)
		{
			// Anchors use the nominal diameter, while bolts use the bore hole.
			return boltDetailingData.IsAnchor ? boltDetailingData.Connector.Properties.Diameter : boltDetailingData.Connector.Properties.BoreHole;
		}

		/// <summary>
		/// Based on 7.5-7.9 and Table 7.1 of Design of bolted gusset plate connection made of high-strength steel S420 and S460.
		/// </summary>
		public double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			double equationPartCommon = GetCommonEquationPartForMinimumEndEdgeDistance(pinDetailingData, plate);
			double bp = pinDetailingData.Connector.Properties.BoreHole;
			// The edge distance adds d0/3 to the shared term, and the end distance adds 2·d0/3.
			// For example, a 0.0141 m common part and d0 = 0.022 give 0.0214 m for the edge and
			// 0.0288 m for the end.
			return equationPartCommon + bp / 3;
		}

		public double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			double equationPartCommon = GetCommonEquationPartForMinimumEndEdgeDistance(pinDetailingData, plate);
			double bp = pinDetailingData.Connector.Properties.BoreHole;
			return equationPartCommon + 2 * bp / 3;
		}

		private static double GetCommonEquationPartForMinimumEndEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			double gammaM0 = GetSteelSetupECEN(pinDetailingData).GammaM0;
			double t = ((IWeldable)plate).Thickness;
			double fy = (((IWeldable)plate).Material as IMatSteel)?.GetFy(t) ?? 0;
			// A plate with no recorded bearing force gets zero, so only the hole term remains.
			if (!pinDetailingData.PinCheckResData.PinBearingForcesByPlateID.TryGetValue(plate.UniqueId, out var bearingForce))
			{
				bearingForce = 0;
			}

			// F·γM0 / (2·t·fy). For example, 100 kN, γM0 = 1, t = 0.01 and fy = 355 MPa give
			// 100000 / 7.1e6 ≈ 0.0141 m.
			return bearingForce * gammaM0 / (2 * t * fy);
		}

		private static ISteelSetupECEN GetSteelSetupECEN(IPinDetailingData pinDetailingData)
		{
			// A steel setup that is not ISteelSetupECEN throws, which stops both pin distance
			// calculations.
			return pinDetailingData.ConnectionSetup.SteelSetup as ISteelSetupECEN ?? throw new InvalidCastException("DetailingConstraintsEN - invalid cast");
		}
	}
}
