/*
 * Builds one linear dimension line for the reinforcement group selected as the design model.
 * Points are gathered into one shared list from whichever single, stirrup and general rebar group
 * interfaces the design model implements. They are either pattern start and end points along the
 * design member's geometry or the shape vertices of the first rebar. The first and last gathered
 * points fix the line's origin and direction, and the caller-owned cache keeps the line so the
 * next run removes it before rebuilding.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using StructuralModelTools.Reinforcement3DOperations;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace PrideZa.SMember
{
    /// <summary>
    /// ViewResolver
    /// </summary>
    class ViewResolver : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <inheritdoc/>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            IDesignMember designMember = null, stirrupDesignMember = null;

            // Items from the previous run are removed even when no new dimension line is produced,
            // for example when the design model is not a rebar group or no points are collected.
            if (cache.Count > 0)
            {
                target.RemoveItems(cache);
                cache.Clear();
            }

            if (source.DesignModel is IRebarBaseGroup)
            {
                // There is only one inner list, and every branch below appends to points[0], so
                // all points form one chain handed to the dimension line.
                List<IList<IPoint3D>> points = new List<IList<IPoint3D>>
                {
                    new List<IPoint3D>()
                };

                IRebarSingleGroup rebarSingleGroup = source.DesignModel as IRebarSingleGroup;
                if (rebarSingleGroup != null)
                {
                    if (source.Model.GetContainer<IDesignMember>().TryGetValue(rebarSingleGroup.DesignMemberId, out designMember))
                    {
                        IPolyLine3D rebarLine = new PolyLine3D();
                        // Segments of every element of every member are appended in order, so the
                        // polyline runs along the whole design member.
                        foreach (IModelItem item in designMember.Members)
                        {
                            IMember1D member = item as IMember1D;
                            foreach (IElement1D element in member.Elements)
                            {
                                rebarLine.Add(element.Segment);
                            }
                        }

                        double rebarLength = rebarLine.GetLength();
                        if (rebarSingleGroup.SpanPatterns != null && rebarSingleGroup.SpanPatterns.Count > 0)
                        {
                            foreach (ISpanPattern spanPattern in rebarSingleGroup.SpanPatterns)
                            {
                                if (spanPattern.Patterns != null)
                                {
                                    foreach (IRebarPatternBase pattern in spanPattern.Patterns)
                                    {
                                        IPoint3D point0 = rebarLine.GetPointOnPolyLine(pattern.IsRelative ? pattern.Start : pattern.Start / rebarLength);
                                        IPoint3D point1 = rebarLine.GetPointOnPolyLine(pattern.IsRelative ? pattern.End : pattern.End / rebarLength);
                                        points[0].Add(point0);
                                        points[0].Add(point1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without span patterns the whole member is dimensioned, from fraction
                            // 0 to fraction 1 of the polyline.
                            IPoint3D start = rebarLine.GetPointOnPolyLine(0d);
                            IPoint3D end = rebarLine.GetPointOnPolyLine(1d);
                            points[0].Add(start);
                            points[0].Add(end);
                        }
                    }
                }

                IRebarStirrupGroup rebarStirrupGroup = source.DesignModel as IRebarStirrupGroup;
                if (rebarStirrupGroup != null)
                {
                    if (source.Model.GetContainer<IDesignMember>().TryGetValue(rebarStirrupGroup.DesignMemberId, out stirrupDesignMember))
                    {
                        IPolyLine3D stirrupLine = new PolyLine3D();
                        foreach (IModelItem item in stirrupDesignMember.Members)
                        {
                            IMember1D member = item as IMember1D;
                            if (member.HasSpans)
                            {
                                // Only a reinforced section defined on a span takes this path; any
                                // other section falls through to the polyline mapping below.
                                DesignMemberReinforcedSectionOnSpan sectionOnSpan = rebarStirrupGroup.DesignMemberReinforcedSection as DesignMemberReinforcedSectionOnSpan;
                                if (sectionOnSpan != null)
                                {
                                    IList<ISpanElement> spans = SpansCalculate.Instance.GetSpans(member, true);
                                    int spanIndex = sectionOnSpan.SpanElementIndex;
                                    // ElementAtOrDefault returns null for an index outside the
                                    // span list, and the member is then skipped entirely,
                                    // including the polyline mapping.
                                    ISpanElement span = spans.ElementAtOrDefault(spanIndex);
                                    if (span == null)
                                    {
                                        continue;
                                    }

                                    foreach (IRebarStirrupPattern pattern in rebarStirrupGroup.Stirrups.Patterns)
                                    {
                                        double spanLength = span.Segment.GetLength();
                                        IPoint3D startPoint = new Point3D();
                                        IPoint3D endPoint = new Point3D();
                                        // This uses the same fraction rule as above, measured
                                        // along the single span segment instead of the member
                                        // polyline.
                                        bool startFound = span.Segment.GetPointOnSegment(pattern.IsRelative ? pattern.Start : pattern.Start / spanLength, ref startPoint);
                                        bool endFound = span.Segment.GetPointOnSegment(pattern.IsRelative ? pattern.End : pattern.End / spanLength, ref endPoint);
                                        points[0].Add(startPoint);
                                        points[0].Add(endPoint);
                                    }

                                    // Skipping the polyline mapping keeps this member's patterns
                                    // from being added a second time.
                                    continue;
                                }
                            }

                            // stirrupLine is created outside the member loop, so each member's
                            // segments are appended after those of earlier members and the
                            // patterns below are mapped onto the accumulated line.
                            foreach (IElement1D element in member.Elements)
                            {
                                stirrupLine.Add(element.Segment);
                            }

                            double stirrupLength = stirrupLine.GetLength();
                            foreach (IRebarStirrupPattern pattern in rebarStirrupGroup.Stirrups.Patterns)
                            {
                                IPoint3D point0 = stirrupLine.GetPointOnPolyLine(pattern.IsRelative ? pattern.Start : pattern.Start / stirrupLength);
                                IPoint3D point1 = stirrupLine.GetPointOnPolyLine(pattern.IsRelative ? pattern.End : pattern.End / stirrupLength);
                                points[0].Add(point0);
                                points[0].Add(point1);
                            }
                        }
                    }
                }

                IRebarGeneralGroup rebarGeneralGroup = source.DesignModel as IRebarGeneralGroup;
                if (rebarGeneralGroup != null)
                {
                    // Only the first rebar of a general group contributes points.
                    if (rebarGeneralGroup.Rebars.Any())
                    {
                        IRebarSingle rebar = rebarGeneralGroup.Rebars[0];
                        // The first local coordinate system found along the rebar path, with
                        // tolerance 1e-05, maps the shape's local vertices to global coordinates.
                        IMatrix44 lcs = Reinforcement3DOperation.GetLCSysAtPath(rebar.Path, 1e-05).First().Matrix;
                        points[0].Add(lcs.TransformToGCS(rebar.Shape.Geometry.StartPoint));
                        foreach (IRebarSegment3DBase segment in rebar.Shape.Geometry.Segments)
                        {
                            points[0].Add(lcs.TransformToGCS(segment.EndPoint));
                        }
                    }
                }

                // The dimension spans from the first to the last collected point, and an empty
                // list ends the task with nothing added.
                IPoint3D p_01 = points[0].FirstOrDefault();
                IPoint3D p_02 = points[0].LastOrDefault();
                if (p_01 == null || p_02 == null)
                {
                    return;
                }

                DimLineLinearVM dimLine = new DimLineLinearVM(points);

                var dcp = new Vector3D(p_02.X - p_01.X, p_02.Y - p_01.Y, p_02.Z - p_01.Z);
                Vector3D vector3D = dcp.Normalize;
                // The second axis comes from the product of the global Y axis with the unit
                // direction; if its normalized magnitude is below 0.99, as for a direction along
                // Y, the global −X axis is used instead.
                dcp = new Vector3D(0d, 1d, 0d) * vector3D;
                Vector3D vector3D2 = dcp.Normalize;
                if (vector3D2.Magnitude < 0.99)
                {
                    dcp = new Vector3D(-1d, 0d, 0d) * vector3D;
                    vector3D2 = dcp.Normalize;
                }

                // The origin sits at the first point, and the two axes above orient the line.
                dimLine.Position = new Matrix44(p_01, vector3D, vector3D2);
                dimLine.IsTextVisible = false;
                dimLine.Color = Colors.Black;
                dimLine.ArrowSize = 0.2;
                dimLine.TextHeight = 0.5;
                dimLine.LineWidth = 1.0;
                // The line is recorded in the cache so the next run removes it at the top of
                // ExecuteTask.
                target.AppendHierarchyChild(dimLine);
                cache.Add(dimLine);
            }
        }
    }
}
