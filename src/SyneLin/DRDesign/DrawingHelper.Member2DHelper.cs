/*
 * Cuts a new opening outline into the 2D walls of a model, and builds rectangular outlines.
 * TryApplyOpening checks that the outline meets a wall, then splits each wall it reaches through
 * SplitRegion. The first resulting region stays in the existing wall and the rest become new
 * walls; walls whose outline is covered by the opening are deleted. When the outline misses the
 * walls, or no wall gets split, it reports through the command window using a fresh Wall2D that
 * carries the message. The rectangle builders return closed four-segment polylines, optionally
 * shifted so their first corner lies at the origin.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CI.Geometry2D;
using System.Windows;
using System.Windows.Media;
using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        #region WithOpening
        /// <summary>
        /// Returns false only when nothing was attempted: no model, no walls, a null outline, or an
        /// outline that does not intersect. Once walls have been processed it returns true, even if
        /// none was split.
        /// </summary>
        internal static bool TryApplyOpening(IScriptExecutionContext context, IDRModel2D model, IPolyLine2D pl, MemberPart part, object wallID, string message, Type typeOpening)
        {
            if (model.Model2D == null || !model.Model2D.Members.Any(m => m is Wall2D) || pl == null)
                return false;

            // đồ họa đang vẽ có nằm trong một phần tử wall và được giao nhau chính xác theo hình chiếu
            if (!Intersect(model, pl))
            {
                IScriptExecutionContext scriptExecutionContext1 = context;
                IDRModel2D model1 = model;
                Wall2D wall2D = new Wall2D();
                wall2D.UnionInfoMessage(message);
                WriteToCommandWindow(scriptExecutionContext1, model1, wall2D, wallID, typeof(SyneLin.DRDesign.Nonconformity.Issues.IssueModelInsideNewOpening), 0);
                return false;
            }

            // Set only when some wall yields at least one region from the split; it decides
            // whether the typeOpening notice is written after the loop.
            bool flag = false;
            // Iterates a copy, so removing walls inside the loop does not change the sequence
            // being iterated.
            foreach (Wall2D wall in model.Model2D.Members.OfType<Wall2D>().ToList())
            {
                if (!IsCoveredBy(wall.Region.Outline, pl))
                {
                    // Splitting is only tried when the outlines intersect; otherwise regions stays
                    // null and the wall is exported unchanged.
                    var regions = IntersectRegions(wall.Region.Outline, pl) ? SplitRegion(wall.Region, pl) : null;

                    if (regions != null)
                    {
                        if (regions.Count > 0)
                        {
                            flag = true;
                            var region = regions.FirstOrDefault();
                            if (region != null)
                            {
                                // The original wall object keeps the first region, so its group
                                // membership and identity survive the split.
                                wall.Region.Outline = region.Outline;
                                wall.Region.Openings = new List<IPolyLine2D>(region.Openings);

                                Model2DGroup g2 = model.Model2D.Groups.FirstOrDefault(g => g.Members.Contains(wall));
                                if (g2 != null && wallID != null)
                                {
                                    g2.AddAttribute(wallID);

                                    if (part != null)
                                    {
                                        Model2DGroup partGroup = model.Model2D.Groups.FirstOrDefault(g => g.Members.Contains(part));
                                        if (partGroup != null)
                                        {
                                            Member1DAttribute lsMem1DAtt = partGroup.GetAttribute<Member1DAttribute>();
                                            if (lsMem1DAtt != null)
                                            {
                                                // Reads the rotation of the part's transform and
                                                // negates it. For example, M11 = 0 and M12 = 1 give
                                                // atan2 = π/2, a signed angle of -π/2, and so a -90
                                                // degree rotation, since Matrix.Rotate takes
                                                // degrees.
                                                double signedAngle = -Math.Atan2(lsMem1DAtt.Transform.M12, lsMem1DAtt.Transform.M11);
                                                Matrix rMatri = new Matrix();
                                                rMatri.Rotate(signedAngle * 180 / Math.PI);
                                                CoordSystemAttribute c = new CoordSystemAttribute();
                                                c.SetTransform(rMatri);
                                                g2.AddAttribute(c);
                                            }
                                        }
                                    }
                                }
                                // Every region after the first becomes a separate wall named like
                                // the original.
                                foreach (var listR in regions.Skip(1))
                                {
                                    var r = new Region2D(listR.Outline);
                                    r.Openings = new List<IPolyLine2D>(listR.Openings);
                                    ExportWall(AddFirstRegion(context, model, wall, r, wall.Name));
                                }
                            }
                        }
                    }
                    // Runs for every wall that is not covered, whether or not it was split.
                    ExportWall(wall);
                }
                else
                {
                    // A wall covered by the opening is removed from its group first and then from
                    // the model's members.
                    Model2DGroup wallGroup = model.Model2D.Groups.FirstOrDefault(g => g.Members.Contains(wall));
                    if (wallGroup != null)
                    {
                        wallGroup.Members.Remove(wall);
                    }
                    model.Model2D.Members.Remove(wall);
                }
            }
            // The typeOpening notice is also written when every wall was covered and removed,
            // because no split set the flag.
            if (!flag)
            {
                IScriptExecutionContext scriptExecutionContext1 = context;
                IDRModel2D model1 = model;
                Wall2D wall2D = new Wall2D();
                wall2D.UnionInfoMessage(message);
                WriteToCommandWindow(scriptExecutionContext1, model1, wall2D, wallID, typeOpening, 0);
            }
            return true;
        }
        /// <summary>
        /// Passes the wall's existing openings plus the new outline as boundaries to the outline's
        /// BooleanOperation and returns the regions it yields.
        /// </summary>
        private static System.Collections.Generic.IList<IRegion2D> SplitRegion(IRegion2D r, IPolyLine2D pl)
        {
            var boundaries = new List<IPolyLine2D>(r.Openings);
            boundaries.Add(pl);
            IList<IPolyLine2D> result;

            return r.Outline.BooleanOperation(boundaries, out result);
        }
        #endregion

        [Obsolete]
        internal static IPolyLine2D CreateRectanglePolyLine(double width, double height, bool createCenter)
        {
            // With createCenter, the rectangle is shifted by half its size. Width 4 and height 2
            // then give corners (0,0), (4,0), (4,2), (0,2); without it they give (-2,-1), (2,-1),
            // (2,1), (-2,1).
            Point ctPoint = createCenter ? new Point(width / 2, height / 2) : default(Point);
            var result = new PolyLine2D();
            result.StartPoint = new Point(-width / 2 + ctPoint.X, -height / 2 + ctPoint.Y);
            result.Segments.Add(new LineSegment2D(new Point(width / 2 + ctPoint.X, -height / 2 + ctPoint.Y)));
            result.Segments.Add(new LineSegment2D(new Point(width / 2 + ctPoint.X, height / 2 + ctPoint.Y)));
            result.Segments.Add(new LineSegment2D(new Point(-width / 2 + ctPoint.X, height / 2 + ctPoint.Y)));
            // The last segment returns to StartPoint, closing the outline.
            result.Segments.Add(new LineSegment2D(new Point(-width / 2 + ctPoint.X, -height / 2 + ctPoint.Y)));
            return result;
        }
        internal static IPolyLine2D CreateRectanglePolyLine(double width, double height, double leftOffset, double rightOffset, bool createCenter)
        {
            // Same shape as the other overload, except the top corners move along X by rightOffset
            // and leftOffset. For width 4, height 2, leftOffset 1 and rightOffset -1, without
            // centering, the corners are (-2,-1), (2,-1), (1,1), (-1,1), a trapezoid.
            Point ctPoint = createCenter ? new Point(width / 2, height / 2) : default(Point);
            var result = new PolyLine2D();
            result.StartPoint = new Point(-width / 2 + ctPoint.X, -height / 2 + ctPoint.Y);
            result.Segments.Add(new LineSegment2D(new Point(width / 2 + ctPoint.X, -height / 2 + ctPoint.Y)));
            result.Segments.Add(new LineSegment2D(new Point(width / 2 + ctPoint.X + rightOffset, height / 2 + ctPoint.Y)));
            result.Segments.Add(new LineSegment2D(new Point(-width / 2 + ctPoint.X + leftOffset, height / 2 + ctPoint.Y)));
            result.Segments.Add(new LineSegment2D(new Point(-width / 2 + ctPoint.X, -height / 2 + ctPoint.Y)));
            return result;
        }
    }
}
