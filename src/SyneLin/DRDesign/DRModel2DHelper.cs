/*
 * Checks each long enough line segment of the 2D model against nearby walls, openings, dapped
 * ends, supports and point load impulses, then checks trimmed members against line loads on wall
 * edges, recording each finding as an issue. The first pass takes each segment's Const2 geometry,
 * derives a reference distance and line, and runs six independent checks. Each check either calls
 * Member2DHelper.AddMember2DIssue with the script context or calls AddIssue on model.Issues. The
 * second pass does not depend on the first and runs even when no segment qualifies. Nothing is
 * returned; model.Issues is the shared output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using CI.CrossSection;
using CI.Geometry2D;
using CI.Mesher.TriangleNet;
using CI.StructuralElements;

using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.DRModel2DClearSript;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;

namespace SyneLin.DRDesign
{
    public static partial class DRModel2DHelper
    {
        public static void VerifySegmentSections(IScriptExecutionContext context, IDRModel2D model)
        {
            // Only SegmentLine2D items longer than DRModel2DSnapService.MinimumSegmentLength are
            // checked; shorter ones and other segment types are not.
            IEnumerable<SegmentLine2D> segments =
                model.Model2D.Segments.OfType<SegmentLine2D>().Where(f => f.Length > DRModel2DSnapService.MinimumSegmentLength);

            if (segments != null && segments.Any())
            {
                var li = new IntersectionLocator2D();
                foreach (var item in segments)
                {
                    // Segments without Const2 geometry or sub-segments are skipped, which also
                    // keeps the last-segment index below from being -1.
                    if (item.Const2 == null || item.Const2.Segments.Count == 0)
                    {
                        continue;
                    }

                    // Reference distance is one and a half times the Const2 length, e.g. length
                    // 2.0 gives 3.0; the wall test and both distance tests reuse it.
                    var offset = 1.5 * item.Const2.Length;
                    var origin = (Vector)item.Const2.StartPoint;
                    // The line runs from the Const2 start point to the end point of its last
                    // sub-segment, so intermediate vertices do not affect it.
                    var direction = (Vector)item.Const2.Segments[item.Const2.Segments.Count - 1].EndPoint
                        - (Vector)item.Const2.StartPoint;

                    // Tolerance for the IsEqual distance comparisons below: with offset 3.0, a
                    // distance of 3.0005 lies within 0.001 while 3.002 does not.
                    double eps = 0.001;

                    // A segment is checked further only if it has a Section1DAttribute and some
                    // group's DRModelItem is this segment.
                    var sec = item.GetAttribute<Section1DAttribute>();
                    if (sec != null)
                    {
                        var seg = model.Model2D.Groups.FirstOrDefault(f => f.DRModelItem == item);
                        if (seg != null && item.Const2 != null)
                        {
                            if (item.Const2.Segments.Count > 0)
                            {
                                // Only wall groups that have model items and a Member1DAttribute
                                // are tested; the group list is copied before iterating.
                                foreach (var elem in model.Model2D.Groups.Where(f => f.DRModelItem is IWall2D).ToList())
                                {
                                    var memParam = elem.GetAttribute<Member1DAttribute>();
                                    if (elem.ModelItems != null)
                                    {
                                        if (elem.ModelItems.Count > 0 && memParam != null)
                                        {
                                            // A wall is flagged when any segment of its member
                                            // outline reports IsPointOnLine for the offset value;
                                            // the issue gets a new Wall2D carrying only the
                                            // group's Id.
                                            if (memParam.Const2.Outline.Segments.Any(
                                                f => f.IsPointOnLine(offset)))
                                            {
                                                Member2DHelper.AddMember2DIssue(context, model,
                                                new Wall2D { Id = elem.Id },
                                                elem, typeof(IssueConnectedMemberToSegment), elem.TypeNo);
                                            }
                                        }
                                    }
                                }

                                // One Region2DCharacteristics instance serves the opening,
                                // dapped-end and line-support intersection tests for this segment.
                                var reg = new Region2DCharacteristics();

                                // Opening parameters come from the attributes of every group, not
                                // only the group that owns the segment.
                                var prParams = model.Model2D.Groups
                                    .SelectMany(m => m.GetAttributesOfType<IOpeningParam>()).ToList();

                                foreach (var prParam in prParams)
                                {
                                    var row = model.GetPolyline(prParam);

                                    var p = reg.GetIntersectionRegion(new Region2D { Outline = row });
                                    // An opening is flagged when any intersection point has Y
                                    // above -1 and does not coincide with the segment centre from
                                    // GetCen.
                                    if (p.Any(pn => pn.Y > -1 && !pn.IsSameCoordinates(item.GetCen())))
                                    {
                                        Member2DHelper.AddMember2DIssue(context, model,
                                        new Wall2D { Id = prParam.Id },
                                        prParam, typeof(IssueOpeningCloseToSegment), prParam.TypeNo);
                                    }
                                }

                                foreach (var prParam in model.Model2D.Groups
                                    .SelectMany(m => m.GetAttributesOfType<IDappedEndParam>()).ToList())
                                {
                                    // Dapped-end polylines are built by the parameter itself
                                    // rather than by the model; the flagging rule matches
                                    // openings.
                                    var row = prParam.GetPolyline(model);

                                    var p = reg.GetIntersectionRegion(new Region2D { Outline = row });
                                    if (p.Any(pn => pn.Y > -1 && !pn.IsSameCoordinates(item.GetCen())))
                                    {
                                        Member2DHelper.AddMember2DIssue(context, model,
                                        new Wall2D { Id = prParam.Id },
                                        prParam, typeof(IssueDappedEndCloseToSegment), prParam.TypeNo);
                                    }
                                }

                                // Point supports without Const2 are ignored; the rest are flagged
                                // when their distance to the reference line equals the offset
                                // within eps.
                                foreach (var pnt in model.Model2D.Nodes.OfType<PointSupport2D>()
                                    .Where(f => f.Const2 != null).ToList())
                                {
                                    var point = pnt.Const2.GetPoint();
                                    if (CrossSection2D.CrossSection2D.GetDistanceFromPointToSegment2D(
                                        ref origin, ref direction, ref point).IsEqual(offset, eps))
                                    {
                                        pnt.AddIssue(model.Issues, typeof(IssuePointSupportCloseToSegment));
                                    }
                                }

                                foreach (var row in model.Model2D.Nodes.OfType<LineSupport2D>().ToList())
                                {
                                    var p = reg.GetIntersectionRegion(new Region2D { Outline = row.Line.Const2 });
                                    // Line supports use the same Y rule as openings but without
                                    // the segment-centre exclusion.
                                    if (p.Any(pn => pn.Y > -1))
                                    {
                                        row.AddIssue(model.Issues, typeof(IssueLineSupportCloseToSegment));
                                    }
                                }

                                // Impulses come from every calculation case with a non-null
                                // impulse list and use the point-support distance test.
                                foreach (var elem in model.GetDRCalcCase2Ds().OfType<IDRCalcCase2D>()
                                    .Where(f => f.PointLoadImpulse2Ds != null)
                                    .SelectMany(f => f.PointLoadImpulse2Ds).ToList())
                                {
                                    var point = elem.Const2.GetPoint();
                                    if (CrossSection2D.CrossSection2D.GetDistanceFromPointToSegment2D(
                                        ref origin, ref direction, ref point).IsEqual(offset, eps))
                                    {
                                        elem.AddIssue(model.Issues, typeof(IssuePointLoadImpulseCloseToSegment));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Second pass over dapped-end and line-load groups that have both ModelItem and
            // DRModelItem set.
            foreach (var model2D in model.Model2D.Groups.Where(f => f.ModelItem != null && f.DRModelItem != null &&
                (f.DRModelItem is IDappedEndParam || f.DRModelItem is ILineLoadParam)))
            {
                var memParam = model2D.ModelItems.FirstOrDefault();
                var par = model2D.GetAttributesOfType<IMember1DParam>().FirstOrDefault();
                // Groups with no model items, no IMember1DParam or TrimType None are skipped, so
                // trims is always assigned before use.
                if (memParam != null && par != null && par.TrimType != TrimMemberType.None)
                {
                    IList<int> trims = null;

                    // Each trim type maps to the segment indices matched against SegmentIndex
                    // below: Begin gives {3}, End gives {1}, Both gives {1, 3}.
                    switch (par.TrimType)
                    {
                        case TrimMemberType.Begin:
                            trims = new List<int> { 3 };
                            break;
                        case TrimMemberType.End:
                            trims = new List<int> { 1 };
                            break;
                        case TrimMemberType.Both:
                            trims = new List<int> { 1, 3 };
                            break;
                        // Any other TrimType value aborts the whole verification with an
                        // exception.
                        default:
                            throw new System.Exception("Неправильные условия опирания.");
                    }

                    // Every line-load group is scanned, including the outer group when it is
                    // itself a line load.
                    foreach (var model2D1 in model.Model2D.Groups.Where(f => f.ModelItem != null &&
                        f.DRModelItem != null && f.DRModelItem is ILineLoadParam))
                    {
                        var memParam2 = model2D1.ModelItems.FirstOrDefault();
                        var par2 = model2D1.GetAttributesOfType<ILineLoadParam>().FirstOrDefault();
                        if (memParam2 != null && par2 != null)
                        {
                            if (par2.TypeLinePosition == TypeLinePosition.OnWallEdge)
                            {
                                if (par2.TypeElements != null)
                                {
                                    // Only wall-edge line loads whose element type number equals
                                    // that of the trimmed group's first model item are considered.
                                    if (par2.TypeElements.TypeNo == memParam.TypeNo)
                                    {
                                        // For example, with TrimType Begin a line load with
                                        // SegmentIndex 3 is flagged and one with SegmentIndex 1 is
                                        // not; with Both, both are flagged.
                                        if (trims.Contains(par2.SegmentIndex))
                                        {
                                            memParam2.AddIssue(model.Issues, typeof(IssueLineLoadImpulseOnSegment));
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
}
