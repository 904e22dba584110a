/*
 * Flags model items that lie too near segment lines or on trimmed member edges, and records each
 * as a nonconformity issue. Each segment line with a positive opening-hanger width or wall-height
 * ratio is matched to a group through its Section1DAttribute. For each match, walls that share an
 * outline segment with that group's member are reported through Member2DHelper.AddException.
 * Openings, dapped ends, point supports, line supports and point loads are then tested with
 * IsInRange against the segment. Supports and loads are flagged by SetTransformation with an issue
 * type. A final pass flags on-wall-edge line loads that sit on a trimmed edge of a member group's
 * first model.
 */
namespace SyneLin.DRDesign
{
    using CI.Geometry2D;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public static partial class DRModel3DHelper
    {
        public static void VerifySegmentSections(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext context, IDRModel2D model)
        {
            var segments = model.Model.Lines.OfType<SegmentLine2D>().Where(s => s.RatioOfOpenningHangerWidthToWallThickness > 0 || s.RatioOfOpenningHangerWallHeightToWallHeight > 0);
            // With no such segment the section checks below are skipped, but the trimmed-edge
            // check further down still runs.
            if (segments == null || !segments.Any())
                segments = Enumerable.Empty<SegmentLine2D>();

            // The same tolerance is passed to every IsInRange test below.
            var tol = 0.001;
            foreach (var segment in segments)
            {
                // The reference distance is 1.5 times the whole polyline length, so a polyline 2.0
                // long gives 3.0.
                var distance = 1.5 * segment.GetPolyLine().GetLength();
                var start = (Vector)segment.GetPolyLine().StartPoint;
                // This is the chord from the polyline start to the end of its last sub-segment,
                // not the first leg's direction. A polyline (0,0) to (1,1) to (2,0) gives (2,0).
                var direction = (Vector)segment.GetPolyLine().Segments[segment.GetPolyLine().Segments.Count - 1].EndPoint - (Vector)segment.GetPolyLine().StartPoint;
                var section1D = segment.GetAttribute<Section1DAttribute>();
                if (section1D != null)
                {
                    // Picks the first group whose Section1DAttribute compares equal to the
                    // segment's with ==. Segments with no such group are skipped entirely.
                    var grp = model.Model.Model2DGroups.FirstOrDefault(g => g.GetAttribute<Section1DAttribute>() == section1D);
                    if (grp != null)
                    {
                        var pl = segment.GetPolyLine();
                        if (pl != null && pl.Segments.Count > 0)
                        {
                            var member = grp.GetAttribute<Member1DAttribute>();
                            // All other groups whose Section1DAttribute differs count as candidate
                            // walls, including groups that have none.
                            var wallGroups = model.Model.Model2DGroups.Where(g => g.GetAttribute<Section1DAttribute>() != section1D).ToList();
                            foreach (var wallGroup in wallGroups)
                            {
                                var wAttr = wallGroup.GetAttribute<Member1DAttribute>();
                                var wallModels = wallGroup.ModelBase;
                                if (wallModels != null && wallModels.Count > 0 && wAttr != null)
                                {
                                    // A wall is reported when at least one of its outline segments
                                    // is found by Contains in the member's outline, meaning the
                                    // two regions share an edge.
                                    if (wAttr.Region.Outline.Segments.Any(s => member.Region.Outline.Segments.Contains(s)))
                                    {
                                        // The Wall2D only carries the group name into the issue
                                        // report.
                                        var wall2D = new Wall2D();
                                        wall2D.Name = wallGroup.Name;
                                        Member2DHelper.AddException(context, model, wall2D, wallGroup, typeof(Nonconformity.Issues.IssueConnectedMemberToSegment), wallGroup.Id);
                                    }
                                }
                            }

                            // A single characteristics object is created per segment and reused
                            // for every Intersect call in the passes below.
                            var characteristics = CI.Geometry2D.Region2DCharacteristics.CreateNew();

                            // Opening parameters are gathered from every group, not only the
                            // matched one. ToList fixes the set before any issue is added.
                            foreach (var openning in model.Model.Model2DGroups.SelectMany(g => g.GetAttributesOfType<IOpeningParam>()).ToList())
                            {
                                var line = OpenningHelper.GetLine(model, openning);
                                var r = new Region2D();
                                r.Add(line);
                                // Each element p of the intersection result is passed to
                                // GetDistance as a point, together with the segment start and
                                // chord direction.
                                var regions = characteristics.Intersect(r);
                                // Any stops at the first qualifying point, so an opening gives at
                                // most one report per segment. An opening near two segments is
                                // reported twice.
                                if (regions.Any(p => Model2DGroupExtension.Functions.IsInRange(Model2DGroupExtension.Functions.GetDistance(ref start, ref direction, ref p), distance, tol)))
                                {
                                    var wall2D = new Wall2D();
                                    wall2D.Name = openning.Name;
                                    Member2DHelper.AddException(context, model, wall2D, openning, typeof(Nonconformity.Issues.IssueOpeningCloseToSegment), openning.Id);
                                }
                            }

                            // Dapped ends follow the same test as openings, but their line comes
                            // from DowelHelper.GetFootingLength.
                            foreach (var footingUpHead in model.Model.Model2DGroups.SelectMany(g => g.GetAttributesOfType<IDappedEndParam>()).ToList())
                            {
                                var line = DowelHelper.GetFootingLength(footingUpHead, model);
                                var r = new Region2D();
                                r.Add(line);
                                var regions = characteristics.Intersect(r);
                                if (regions.Any(p => Model2DGroupExtension.Functions.IsInRange(Model2DGroupExtension.Functions.GetDistance(ref start, ref direction, ref p), distance, tol)))
                                {
                                    var wall2D = new Wall2D();
                                    wall2D.Name = footingUpHead.Name;
                                    Member2DHelper.AddException(context, model, wall2D, footingUpHead, typeof(Nonconformity.Issues.IssueDappedEndCloseToSegment), footingUpHead.Id);
                                }
                            }

                            // The non-null filter on GetSupportPar guards the .Point access in the
                            // loop below.
                            var pointSupports = model.Model.ModelBase.OfType<PointSupport2D>().Where(s => s.GetSupportPar() != null).ToList();
                            foreach (var point in pointSupports)
                            {
                                var pt = point.GetSupportPar().Point;
                                if (Model2DGroupExtension.Functions.IsInRange(Model2DGroupExtension.Functions.GetDistance(ref start, ref direction, ref pt), distance, tol))
                                {
                                    // Supports are flagged through SetTransformation with the
                                    // model's base-XZ transformation and the issue type, rather
                                    // than through AddException.
                                    point.SetTransformation(model.TransformationToBaseXZ, typeof(Nonconformity.Issues.IssuePointSupportCloseToSegment));
                                }
                            }

                            var lines = model.Model.ModelBase.OfType<LineSupport2D>().Where(s => s.GetSupportPar() != null).ToList();
                            foreach (var line in lines)
                            {
                                var r = new Region2D();
                                // The support's polyline is wrapped in a region so it can go
                                // through the same Intersect test as openings.
                                r.Add(line.GetSupportPar().GetPolyLine());
                                var regions = characteristics.Intersect(r);
                                if (regions.Any(p => Model2DGroupExtension.Functions.IsInRange(Model2DGroupExtension.Functions.GetDistance(ref start, ref direction, ref p), distance, tol)))
                                {
                                    line.SetTransformation(model.TransformationToBaseXZ, typeof(Nonconformity.Issues.IssueLineSupportCloseToSegment));
                                }
                            }

                            // Gathers point loads and impulses from every loading group of every
                            // IDRCalcCase2D calculation. Calculations of other types are ignored.
                            var pointsLoad = model.ModelCalculations.OfType<IDRCalcCase2D>().Where(c => c.LoadingGroups.Any()).SelectMany(x => x.LoadingGroups.SelectMany(l => l.PointLoadsAndImpulses)).ToList();
                            foreach (var point in pointsLoad)
                            {
                                var pt = point.GetPointLoadPar().Point;
                                if (Model2DGroupExtension.Functions.IsInRange(Model2DGroupExtension.Functions.GetDistance(ref start, ref direction, ref pt), distance, tol))
                                {
                                    point.SetTransformation(model.TransformationToBaseXZ, typeof(Nonconformity.Issues.IssuePointLoadImpulseCloseToSegment));
                                }
                            }
                        }
                    }
                }
            }

            // This pass runs whether or not any cut line was found above.
            var memberGroups = model.Model.Model2DGroups.Where(g => g.GetAttributesOfType<IMember1DParam>().Any());
            foreach (var memberGroup in memberGroups)
            {
                var firstMember = memberGroup.ModelBase.FirstOrDefault();
                var member1DParam = memberGroup.GetAttributesOfType<IMember1DParam>().FirstOrDefault();
                // Groups whose first model or parameter is missing, or whose TrimMember is None,
                // are skipped. As a result, None never reaches the switch.
                if (firstMember != null && member1DParam != null && member1DParam.TrimMember != Data.TrimMemberType.None)
                {
                    IList<int> edges = null;
                    // Maps the trim side to the edge indices tested below: Begin gives edge 3, End
                    // gives edge 1, and Both gives edges 1 and 3.
                    switch (member1DParam.TrimMember)
                    {
                        case Data.TrimMemberType.Begin:
                            edges = new List<int> { 3 };
                            break;
                        case Data.TrimMemberType.End:
                            edges = new List<int> { 1 };
                            break;
                        case Data.TrimMemberType.Both:
                            edges = new List<int> { 1, 3 };
                            break;
                        default:
                            // This branch is reached only by a TrimMemberType value other than the
                            // three handled above.
                            throw new ArgumentOutOfRangeException(nameof(member1DParam));
                    }

                    // The line-load groups are queried again for every trimmed member group.
                    var lineLoadGroups = model.Model.Model2DGroups.Where(l => l.GetAttribute<LineLoadParAttribute>() != null);
                    foreach (var lineLoadGroup in lineLoadGroups)
                    {
                        var firstModel2D = lineLoadGroup.ModelBase.FirstOrDefault();
                        var lineLoadParam = lineLoadGroup.GetAttributesOfType<ILineLoadParam>().FirstOrDefault();
                        if (firstModel2D != null && lineLoadParam != null)
                        {
                            // Only loads placed on a wall edge are considered. Any other
                            // TypeLinePosition is ignored.
                            if (lineLoadParam.TypeLinePosition == TypeLinePosition.OnWallEdge)
                            {
                                if (lineLoadParam.Wall2D != null)
                                {
                                    // The load's wall is matched against the member group's first
                                    // model by Id, so other models in that group never match.
                                    if (lineLoadParam.Wall2D.Id == firstMember.Id)
                                    {
                                        // With TrimMember End, a load on EdgeIndex 1 is flagged
                                        // and one on EdgeIndex 3 is not.
                                        if (edges.Contains(lineLoadParam.EdgeIndex))
                                        {
                                            // The flag is applied to the first model of the
                                            // line-load group, not to the load parameter.
                                            firstModel2D.SetTransformation(model.TransformationToBaseXZ, typeof(Nonconformity.Issues.IssueLineLoadImpulseOnSegment));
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
