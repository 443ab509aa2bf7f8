/*
 * Checks the clear end and edge distances of a pin in every plate of its connector grid. Each
 * plate's bearing geometry is matched to it by UniqueId in the list given at construction. Half
 * the bore hole is subtracted from the measured e1 and e2, and the result is compared with the
 * minimums from the pin constraints. Each shortfall adds a detailing check that carries the
 * required distance.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
	using CI.Connections.Data.Detailing;
	using ConnectionBasicTypes;
	using ConnectionCheck.Detailing;
	using SyneLin.Connections.Model;
	using System.Collections.Generic;
	using System.Linq;

	public class PinDetailingCalculatorEN : PinDetailingCalculator
	{
		/// <summary>
		/// This list is the only source of e1 and e2 for the checks.
		/// </summary>
		private readonly IList<BearingGeometryDataEN> bearingGeometryData;

		public PinDetailingCalculatorEN(
			IPinDetailingData detailingData,
			IPinDetailingConstraints detailingConstraints,
			IDetailingChecks detailingChecks,
			IList<BearingGeometryDataEN> bearingGeometryData) : base(detailingData, detailingConstraints, detailingChecks)
		{
			this.bearingGeometryData = bearingGeometryData;
		}

		public override void ExecuteChecks()
		{
			foreach (var gridPart in this.PinDetailingData.ConnectorGridParts)
			{
				var plateBearingData = bearingGeometryData.FirstOrDefault(x => x.RelatedPlate.UniqueId == gridPart.Plate.UniqueId);
				CheckMinimumEdgeDistance(gridPart.Plate, plateBearingData);
				CheckMinimumEndDistance(gridPart.Plate, plateBearingData);
			}
		}

		private void CheckMinimumEdgeDistance(IOpenPlate plate, BearingGeometryDataEN plateBearingData)
		{
			// Measured e2 minus half the hole gives the clear distance. For example, 0.04 −
			// 0.022/2 = 0.029 m, which is compared with neededE2.
			double e2AfterReductionCurrent = plateBearingData.BoltEdgeDist_e2 - this.PinDetailingData.Connector.Properties.BoreHole / 2;
			double neededE2 = PinDetailingConstraints.GetMinimumEdgeDistance(this.PinDetailingData, plate);

			if (e2AfterReductionCurrent < neededE2)
			{
				this.PinDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckPinMinimumClearEdgeDistance(plate, neededE2));
			}
		}

		private void CheckMinimumEndDistance(IOpenPlate plate, BearingGeometryDataEN plateBearingData)
		{
			// The same reduction is applied to e1 before comparing it with the end-distance
			// minimum.
			double e1AfterReductionCurrent = plateBearingData.BoltEdgeDist_e1 - this.PinDetailingData.Connector.Properties.BoreHole / 2;
			double neededE1 = PinDetailingConstraints.GetMinimumEndDistance(this.PinDetailingData, plate);

			if (e1AfterReductionCurrent < neededE1)
			{
				this.PinDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckPinMinimumClearEndDistance(plate, neededE1));
			}
		}
	}
}
