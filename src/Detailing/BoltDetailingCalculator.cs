/*
 * Runs the bolt detailing checks for one connector: spacing to other connectors, minimum plate
 * thickness, mixing of preloaded and bearing grids, bearing bolts alongside welds, and edge
 * distance on each plate of the grid. Each failed rule appends an entry through
 * BoltDetailingChecks, and no check stops the others from running. Positions are compared in the
 * local system of the current connector's grid: GridsLCS gives each connector's grid matrix, and
 * points pass through global coordinates into that frame. Limits come from
 * BoltDetailingConstraints, which reads the same BoltDetailingData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class BoltDetailingCalculator : IDetailingCalculator
    {
        protected CodeType CodeType { get; }
        protected IConnector CurrentConnector { get; }
        protected IBoltDetailingData BoltDetailingData { get; }
        protected IBoltDetailingConstraints BoltDetailingConstraints { get; }
        protected IBaseCheckResData BaseCheckResData { get; }
        protected IDetailingChecks BoltDetailingChecks { get; }

        public BoltDetailingCalculator(CodeType codeType, IConnector currentConnector, IBoltDetailingData boltDetailingData,
            IBoltDetailingConstraints boltDetailingConstraints, IBaseCheckResData baseCheckResData,
            IDetailingChecks boltDetailingChecks)
        {
            CodeType = codeType;
            CurrentConnector = currentConnector;
            BoltDetailingData = boltDetailingData;
            BoltDetailingConstraints = boltDetailingConstraints;
            BaseCheckResData = baseCheckResData;
            BoltDetailingChecks = boltDetailingChecks;
        }

        public virtual void ExecuteChecks()
        {
            CheckBolt2BoltsMinimumSpacing();
            CheckMinimumPlateThickness();
            CheckPreloadedBoltsAndBearingBoltsUsedTogether();
            CheckBearingBoltsAndWeldsUsedTogether();
            // The edge-distance check runs once per grid part, against that part's plate.
            foreach (IOpenConnectorGridPart connectorGridPart in BoltDetailingData.ConnectorGridParts)
            {
                CheckBolt2EdgeMinimumDistance(connectorGridPart.Plate);
            }
        }

        /// <summary>
        /// Flags a bearing (non-preloaded) grid when a weld on one of its plates joins only plates
        /// that the grid also connects. Anchors and connectors without a grid are skipped, and the
        /// search returns after the first hit, so at most one entry is added.
        /// </summary>
        private void CheckBearingBoltsAndWeldsUsedTogether()
        {
            if (BoltDetailingData.IsAnchor)
            {
                return;
            }

            if (BoltDetailingData.CurrentBoltGrid is null)
            {
                return;
            }

            if (BoltDetailingData.CurrentBoltGrid.ApplyInteractionBolt == BoltShearType.PreLoadedBolt)
            {
                return;
            }

            var connectedPlates = BoltDetailingData.ConnectorGridParts.Select(x => x.Plate);
            var connectedPlatesIDs = connectedPlates.Select(x => x.UniqueId);
            foreach (IOpenPlate plate in connectedPlates)
            {
                foreach (IWeld weld in plate.MyWelds)
                {
                    // Every connected part of the weld must be among the grid's plates. Example:
                    // grid plates {3,7} with weld parts {3,7} is flagged, but weld parts {3,9} are
                    // not.
                    if (weld.ConnectedParts.Select(x => x.UniqueId).All(x => connectedPlatesIDs.Contains(x)))
                    {
                        BoltDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckBearingBoltsAndWeldsUsedTogether());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the current grid is preloaded, and flags it when another grid connecting
        /// exactly the same set of plates has a different shear type; it stops at the first such
        /// grid.
        /// </summary>
        private void CheckPreloadedBoltsAndBearingBoltsUsedTogether()
        {
            if (BoltDetailingData.IsAnchor)
            {
                return;
            }


            IOpenConnectorGrid currentBoltGrid = BoltDetailingData.CurrentBoltGrid;
            if (currentBoltGrid == null)
            {
                return;
            }

            if (currentBoltGrid.ApplyInteractionBolt != BoltShearType.PreLoadedBolt)
            {
                return;
            }

            // Plate ids are sorted so that order does not matter: parts listed as 5,2 and as 2,5
            // both become [2,5] and match, while a grid with an extra plate does not.
            int[] currentBoltConnectedPlatesID = currentBoltGrid.ConnectedParts.Select((IOpenConnectorGridPart gp) => gp.Plate.UniqueId)
                .OrderBy(i => i).ToArray();
            foreach (var foundBoltGrid in BoltDetailingData.BoltsAndPreloadedBoltsGrids)
            {

                // The current grid is found in this same list by BoltDetailingData, so it is
                // skipped by its id.
                if (currentBoltGrid.Id != foundBoltGrid.Id)
                {
                    //found bolt grid has same plates connected
                    int[] foundBoltConnectedPlatesID =
                        foundBoltGrid.ConnectedParts.Select((IOpenConnectorGridPart gp) => gp.Plate.UniqueId)
                            .OrderBy(i=> i)
                            .ToArray();
                    if (foundBoltConnectedPlatesID.SequenceEqual(currentBoltConnectedPlatesID))
                    {
                        if (foundBoltGrid.ApplyInteractionBolt != currentBoltGrid.ApplyInteractionBolt)
                        {
                            BoltDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckPreloadedBoltsAndBearingBoltsUsedTogether());
                            return;
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Expresses a connector's position in the local system of another connector's grid. The
        /// position in its own grid goes to global coordinates with that grid's matrix, then into
        /// the target grid's local system.
        /// </summary>
        private IPoint3D GetConnectorPoint_LCS(IConnector connector, IConnector connectorLCS)
        {
            var gridLCS = BoltDetailingData.GridsLCS[connectorLCS.UniqueId];
            var gridConnector = BoltDetailingData.GridsLCS[connector.UniqueId];
            var connectorPoint = AnalyticGeometryCalculator.ConvertPointToIPoint3D(connector.PositionInGrid);
            IPoint3D pointGCS = gridConnector.TransformToGCS(connectorPoint);
            return gridLCS.TransformToLCS(pointGCS);
        }

        /// <summary>
        /// The minimum spacing is a coefficient times a diameter, both chosen by the constraints
        /// from the data. Example: 2.5 × 0.020 = 0.050.
        /// </summary>
        private double GetBolt2BoltMinimumSpacing()
        {
            double coefficient = BoltDetailingConstraints.GetBolt2BoltSpacingCoefficient(BoltDetailingData);
            double diameter = BoltDetailingConstraints.GetBolt2BoltSpacingDiameter(BoltDetailingData);
            return coefficient * diameter;
        }

        private void CheckBolt2BoltsMinimumSpacing()
        {
            // The limit is kept to 4 decimals and distances to 3, so a distance that equals the
            // limit apart from float noise does not fail.
            double currentBoltMinimumSpacing = Math.Round(GetBolt2BoltMinimumSpacing(),4);

            IPoint3D currentBoltCenterPoint_LCS = GetConnectorPoint_LCS(CurrentConnector, CurrentConnector);

            foreach (var connectorToCompare in BoltDetailingData.ConnectorsToCompare)
            {
                // Each compared connector is expressed in the current grid's frame before
                // measuring, so bolts of other grids are comparable.
                var compareBoltPoint_LCS = GetConnectorPoint_LCS(connectorToCompare, CurrentConnector);
                var distanceLCS = Math.Round(
                    AnalyticGeometryCalculator.Point2PointDistanceIn2D(currentBoltCenterPoint_LCS, compareBoltPoint_LCS)
                    , 3);

                //distance == 0 means that I am comparing the same bolt. Sometimes it is 1e-17
                if (Math.Abs(distanceLCS) < 0.000001)
                {
                    continue;
                }
                // After rounding to 3 decimals, anything closer than 0.0005 became 0 and was
                // skipped above. Example: with a limit of 0.050, a distance of 0.0494 rounds to
                // 0.049 and adds one entry naming that connector.
                if (distanceLCS < currentBoltMinimumSpacing)
                {
                    BoltDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckBolt2BoltTooSmall(connectorToCompare, currentBoltMinimumSpacing));
                }
            }
        }

        /// <summary>
        /// Finds the bolt's shortest distance to the plate outline and compares it with the
        /// constraint minimum, adding at most one entry per plate; it is virtual, so derived
        /// calculators can override it.
        /// </summary>
        protected virtual void CheckBolt2EdgeMinimumDistance(IOpenPlate plate)
        {
            double distance2Edge;

            IPoint3D currentBoltCenterPoint_LCS = GetConnectorPoint_LCS(CurrentConnector, CurrentConnector);

            double minimumBoltDistance2Edge;
            // An outline made only of arcs is treated as circular.
            bool isPlateCircular =
                plate.Geometry.Outline.Segments.All((ISegment3D s) => s.SegmentType == SegmentType.Arc);

            if (isPlateCircular)
            {
                ISegment3D seg1 = plate.Geometry.Outline.Segments.FirstOrDefault();
                // Only X and Y of the first arc's start are copied, so Z keeps its default.
                Point3D startPoint = new Point3D()
                {
                    X = seg1.StartPoint.X,
                    Y = seg1.StartPoint.Y,
                }
                 ;
                IPoint3D centrePoint = BoltDetailingData.GridsLCS[CurrentConnector.UniqueId].TransformToGCS(new Point3D());
                // Circle case: the grid origin is taken as the centre, so the radius is its distance
                // to the first arc's start, whatever part of the circle each arc spans; minus the
                // bolt's distance from the grid origin. Example: radius 0.1, bolt at (0.03,0.04)
                // gives 0.1 − 0.05 = 0.05.
                distance2Edge = AnalyticGeometryCalculator.Point2PointDistanceIn2D(startPoint, centrePoint)
                    - Math.Sqrt(
                        Math.Pow(CurrentConnector.PositionInGrid.X, 2)
                        + Math.Pow(CurrentConnector.PositionInGrid.Y, 2));
            }
            else
            {
                // Polygon case: the distance is the smallest over all segments, each moved into
                // the current grid's frame to match the bolt point.
                IMatrix44 gridLCS = BoltDetailingData.GridsLCS[CurrentConnector.UniqueId];
                
                // Starts at MaxValue; if no segment yields a distance it stays there and no entry
                // is added. Parametric segments are never measured.
                distance2Edge = double.MaxValue;
                foreach (var segment in plate.Geometry.Outline.Segments)
                {
                    double dist2Segment = double.MaxValue;
                    double distanceToSegment = 0;
                    switch (segment.SegmentType)
                    {
                        case SegmentType.Parametric:
                            break;
                        case SegmentType.Line:
                            // A line counts only when the helper reports success for the
                            // projection; otherwise it leaves MaxValue.
                            if (AnalyticGeometryCalculator.Point2LineProjectionDistanceIn3D(currentBoltCenterPoint_LCS,
                                    gridLCS.TransformToLCS(segment.StartPoint), gridLCS.TransformToLCS(segment.EndPoint),
                                    out distanceToSegment))
                            {
                                dist2Segment = distanceToSegment;
                            }

                            break;
                        case SegmentType.Arc:
                            // The arc is split into straight chords, and each chord is taken into
                            // the grid frame and measured like a line, keeping the smallest
                            // accepted distance.
                            PolyLine3D polylineLCS = GeomOperation.GetDiscretizedPolyline(new PolyLine3D(new List<ISegment3D>() { segment }), false, 10);
                            foreach (ISegment3D segmentItem in polylineLCS.Segments)
                            {
                                if (AnalyticGeometryCalculator.Point2LineProjectionDistanceIn3D(currentBoltCenterPoint_LCS,
                                        gridLCS.TransformToLCS(segmentItem.StartPoint),
                                        gridLCS.TransformToLCS(segmentItem.EndPoint), out distanceToSegment)
                                    && dist2Segment > distanceToSegment)
                                    dist2Segment = distanceToSegment;
                            }
                           
                            break;
                    }

                    distance2Edge = Math.Min(distance2Edge, dist2Segment);
                }
            }


            // No rounding is applied here, unlike bolt spacing. Example: a limit of 0.030 and a
            // distance of 0.0299 add an entry naming this plate.
            minimumBoltDistance2Edge = BoltDetailingConstraints.GetMinimumBolt2EdgeDistance(BoltDetailingData);
            if (distance2Edge < minimumBoltDistance2Edge)
            {
                BoltDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckBolt2EgdeTooSmall(plate, minimumBoltDistance2Edge));
            }
        }

        /// <summary>
        /// Each grid part whose plate is thinner than the single limit gets its own entry.
        /// </summary>
        private void CheckMinimumPlateThickness()
        {
            double minimumPlateThickness =
                BoltDetailingConstraints.GetMinimumPlateThicknessForBolts();

            foreach (var connectorGridPart in BoltDetailingData.ConnectorGridParts)
            {
                if (connectorGridPart.Plate.Thickness < minimumPlateThickness)
                {
                    BoltDetailingChecks.AppendDetailingCheck(
                        DetailingCheckHelper.CreateCheckMinimumPlateThicknessForBolts(connectorGridPart.Plate,
                            minimumPlateThickness));
                }
            }
        }
    }
}
