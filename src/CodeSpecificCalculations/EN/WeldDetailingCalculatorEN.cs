/*
 * Extends the shared weld detailing checks with EN throat-size checks on the weld being detailed.
 * The base checks run first, followed by three more in a fixed order. Required throats come from
 * the weld constraints, and any shortfall adds a detailing check built from the governing size.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
	using ConnectionCheck.Detailing;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SyneLin.Connections.Data;
	using SyneLin.Connections.Model;
	using ConnectionBasicTypes;
	using CI.Connections.Data.Detailing;

	/// <inheritdoc/>
	public class WeldDetailingCalculatorEN : WeldDetailingCalculator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WeldDetailingCalculatorEN"/> class.
		/// </summary>
		/// <param name="weldDetailingConstraints">Contraints of detailing.</param>
		/// <param name="baseCheckResData">Check result  measues needed for weld check</param>
		/// <param name="weldDetailingChecks">List of detailing check.</param>
		public WeldDetailingCalculatorEN(IOpenWeld weld,
			IWeldDetailingData weldDetailingData,
			IWeldDetailingConstraints weldDetailingConstraints,
			IBaseCheckResData baseCheckResData,
			IDetailingChecks weldDetailingChecks)
			: base(weld, weldDetailingData, weldDetailingConstraints, baseCheckResData, weldDetailingChecks)
		{
		}

		public override void ExecuteChecks()
		{
			// The shared checks run before the EN-specific ones.
			base.ExecuteChecks();
			CheckFilletWeldRecommendedMinThroatSize();
			CheckFilletWeldMinThroatSizeConsideringDuctility();
			CheckFilletWeldMaxUltimateStrength();
		}

		private void CheckFilletWeldRecommendedMinThroatSize()
		{
			var recommendedThroat = WeldDetailingConstraints.GetFilletWeldRecommendedMinThroatSize(WeldDetailingData);
			var minThroat = WeldDetailingConstraints.GetWeldMinLegSize(WeldDetailingData) / Math.Sqrt(2);
			// Only throats between the 3 mm minimum and the recommended value raise this
			// recommendation. Smaller throats are not reported by this method.
			if (WeldDetailingData.ThroatSize >= minThroat && WeldDetailingData.ThroatSize < recommendedThroat)
			{
				DetailingCheck check = DetailingCheckHelper.CreateCheckWeldTooSmallRecommended(GetConstraintFilletWeldSize(recommendedThroat));
				WeldDetailingChecks.AppendDetailingCheck(check);
			}
		}

		private void CheckFilletWeldMinThroatSizeConsideringDuctility()
		{
			// This check is skipped when the check data carries no weld formula factors.
			if (BaseCheckResData is IWeldFormulasContext weldFormulasContext)
			{
				List<double> sizes = new List<double>();
				int multiple = 1;
				// A one-sided fillet doubles every required throat, because multiple becomes 2.
				if (Weld.WeldType.IsOneSideFillet())
				{
					multiple += 1;
				}

				// A weld placed at the second part's end is sized only from ConnectedParts[1]. Any
				// other placement evaluates every connected part.
				if (Weld.Placement == WeldLinePlacemet.SecondPartEnd)
				{
					sizes.Add(WeldDetailingConstraints.GetFilletWeldMinThroatSizeConsideringDuctility(Weld.ConnectedParts[1], weldFormulasContext) * multiple);
				}
				else
				{
					foreach (IWeldable part in Weld.ConnectedParts)
					{
						sizes.Add(WeldDetailingConstraints.GetFilletWeldMinThroatSizeConsideringDuctility(part, weldFormulasContext) * multiple);
					}
				}

				// The largest requirement among the evaluated parts governs.
				double minThroat = sizes.Max();
				if (WeldDetailingData.ThroatSize < minThroat)
				{
					DetailingCheck check = DetailingCheckHelper.CreateCheckWeldTooSmallConsideringDuctility(GetConstraintFilletWeldSize(minThroat));
					WeldDetailingChecks.AppendDetailingCheck(check);
				}
			}
		}
	}
}
