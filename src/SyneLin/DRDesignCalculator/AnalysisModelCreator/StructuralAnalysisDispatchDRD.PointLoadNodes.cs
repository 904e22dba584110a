/*
 * Registers analysis nodes for point loads that land on wall parts by filling four maps keyed by
 * load position: NodesByPoint, memberPartsByPoint, loadLengthsByPoint and
 * segmentsByPointAndMemberPart. Each load passes a chain of filters, and only distributed point
 * loads reach registration. The ContainsKey check limits registration to once per position.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using GALVENO.StructModel.Loading;
using CI.Math;
using CI.Geometry3D;


namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        // Creates a free node for each distributed point load that acts on a wall part and not on a point link or a fixing device.
        private void DispatchLoadImpulses(IEnumerable<LoadImpulse2D> impulses)
        {
            // Other impulse kinds are dropped by OfType and create no node.
            foreach (var pointLoadImpulse2D in impulses.OfType<PointLoadImpulse2D>())
            {
                if (drModel.Structure.PointsLinks.OfType<Point2DLink>().FirstOrDefault(link => link.Point == pointLoadImpulse2D.Position) == null)
                {
                    // Load under the anchor plate.
                    if (drModel.Structure.FixingDevices.OfType<FixingDevicePoint2D>().FirstOrDefault(device => device.Point == pointLoadImpulse2D.Position) == null)
                    {
                        var item = GetSegmentsInPoint(pointLoadImpulse2D.Position, drModel.Structure, true);
                        if (item != null && item.Count > 0)
                        {
                            // Only the first entry is tested for a bearing plate, so a load is
                            // skipped whenever that entry is a bearing plate, even if wall parts
                            // follow.
                            var segment = item.First();

                            // Load under the center of the bearing plate.
                            if (segment.Key is BearingPlate2D) continue;
                            if (!item.Any(IsWallPart))
                                continue;

                            if (pointLoadImpulse2D is DistributedPointLoadImpulse2D distributed)
                            {
                                // A second distributed load at an already registered position adds
                                // nothing, so its width never reaches loadLengthsByPoint.
                                if (!NodesByPoint.ContainsKey(pointLoadImpulse2D.Position))
                                {
                                    Node node;
                                    node = Math3D.CreateNode(pointLoadImpulse2D.Position.Location.X, pointLoadImpulse2D.Position.Location.Y, 0);
                                    node.Id = -1;
                                    NodesByPoint.Add(pointLoadImpulse2D.Position, node);
                                    // This map keeps only the wall-part entries, while the segment
                                    // map below stores the full unfiltered set.
                                    memberPartsByPoint.Add(pointLoadImpulse2D.Position, item.Where(IsWallPartEntry).Select(entry => entry.Key).ToList());
                                    loadLengthsByPoint.Add(pointLoadImpulse2D.Position, distributed.Width);

                                    // When this flag is false, the position is missing from
                                    // segmentsByPointAndMemberPart but present in the other three
                                    // maps.
                                    if (distributed.DistributeToSegments)
                                    {
                                        segmentsByPointAndMemberPart.Add(pointLoadImpulse2D.Position, item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
