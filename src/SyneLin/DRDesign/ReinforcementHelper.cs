/*
 * Builds longitudinal reinforcement bars for a 2D design model from a run of points. The bar path
 * is split by the opening regions into polylines, a steel material is looked up or created if none
 * is given, and each polyline becomes a bar unless it is shorter than the allowed minimum, in
 * which case a length issue is recorded instead. CreateReinforcementsCore drives that loop; the
 * caller chooses between the built-in Reinforcement2D path and delegates such as
 * CreateReinforcement2D, which makes an offset Hanging bar. The model's 1D frame normal forces are
 * recalculated once all bars are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.BasicTypes;
using CI.Common;
using CI.VelsadexAdapter.Adapter;
using CI.VelsadexAdapter.Services;
using CI.VelsadexAdapter.Utilities;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignDRModel2DClearSript;
using CI.BasicTypes.Log;
using CI.Common.Data;
using CI.Common.Enums;
using CI.Common.GraphicModel;
using CI.Common.GraphicModel.Actions;
using CI.Common.GraphicModel.Entities;
using CI.Common.GraphicModel.Entities.OperationsInformation;
using CI.Common.GraphicModel.Selections;
using CI.Common.Infrastructure.Messages;
using CI.Common.UI;
using CI.ConcreteSetup.Infrastructure.Services;
using CI.CrossSection.Model;
using CI.GraphicModel.Actions;
using CI.GraphicModel.Information;
using CI.GraphicModel.Selections;
using CI.Geometry2D;
using CI.Geometry2D.Extensions;
using CI.Geometry3D;
using CI.Math;
using CI.Material;
using GALVENO.Prestress;
using GALVENO.Prestress.Services;
using CI.ServicesCommon;
using CI.StructuralElements.Data;
using CI.StructuralElements.Data.BuildingElements;
using CI.StructuralElements.Data.BuildingElements.BuildingElementBase;
using Singletons;

namespace SyneLin.DRDesign
{
    public static partial class ReinforcementHelper
    {
        /// <summary>
        /// Picks the effective end type when two continuous ends meet. Only a ContinuousBar on the
        /// left defers to the right. If the right is also continuous (plain or outside), the
        /// member's own right end type is used unless that is ContinuousBar too; with no member the
        /// result is None.
        /// </summary>
        private static LongReinfEndType ResolveLongReinfEnd(IDRDesignMemberData member, LongReinfEndType left, LongReinfEndType right)
        {
            if (left == LongReinfEndType.ContinuousBar)
            {
                if (right == LongReinfEndType.ContinuousBar || right == LongReinfEndType.ContinuousBarOutside)
                {
                    if (member != null)
                    {
                        if (member.RightLongReinfEndType != LongReinfEndType.ContinuousBar)
                        {
                            return member.RightLongReinfEndType;
                        }
                    }

                    return LongReinfEndType.None;
                }

                return right;
            }

            return left;
        }

        /// <summary>
        /// A ContinuousBar or PerfectBond left end is kept when the right end is None, a 180-degree
        /// hook (inside or outside) or PerfectBond; any other right end wins. For example,
        /// PerfectBond with HookBend180Degree gives PerfectBond, while ContinuousBar with
        /// ContinuousBarOutside gives ContinuousBarOutside. Any other left end is returned
        /// unchanged.
        /// </summary>
        private static LongReinfEndType MergeReinfEndType(LongReinfEndType left, LongReinfEndType right)
        {
            if (left == LongReinfEndType.ContinuousBar || left == LongReinfEndType.PerfectBond)
            {
                if (right == LongReinfEndType.None
                    || right == LongReinfEndType.HookBend180Degree
                    || right == LongReinfEndType.HookBend180DegreeOutside
                    || right == LongReinfEndType.PerfectBond)
                {
                    return left;
                }

                return right;
            }

            return left;
        }

        /// <summary>
        /// Its signature matches the createLongBar delegate of CreateReinforcementsCore, and it
        /// builds a Hanging bar instead of a plain Reinforcement2D.
        /// </summary>
        private static IReinforcement2D CreateReinforcement2D(
            IScriptExecutionContext ctx,
            IDRModel2D model,
            Model2DGroup group,
            IPolyLine2D polyLine,
            DRMaterialReinforcement material,
            double diameter,
            double concreteCover,
            double referenceY,
            string name,
            string rightType,
            bool leftOffset,
            SegmentBase<Point> segment,
            bool startsOnOpeningArea,
            bool endsOnOpeningArea)
        {
            // The offset line is null for single-segment lines or a near-zero cover.
            // ComputeLimitedPolyLine then also returns null, so the original polyline is used
            // further down.
            var p = CreateOffsetPolyLine(concreteCover, polyLine, diameter);
            var p2 = ComputeLimitedPolyLine(model.Settings.Tolerance, p);

            Hanging hanging = (model.ModelFactory as IDRModelFactory2D).CreateHangingReference(ctx, group) as Hanging;
            hanging.BarDiameter = diameter;
            hanging.RightLongReinfEndType = rightType;
            hanging.ConcreteCover = concreteCover;
            // An empty name falls back to the element's Id formatted as text.
            hanging.Name = !string.IsNullOrEmpty(name) ? name : string.Format("{0}", hanging.Id);
            hanging.ScriptIndex = ctx != null ? ctx.Index : 0;
            hanging.ReferenceY = referenceY;
            hanging.IsLeftOffset = leftOffset;
            hanging.PolyLine = p2 ?? polyLine;
            hanging.Material = material;

            if (segment != null)
            {
                // The last argument is false here, so ApplyEnds does not get the single-bar flag
                // that CreateReinforcementsCore passes.
                segment.ApplyEnds(hanging, startsOnOpeningArea, endsOnOpeningArea, false);
            }

            return hanging;
        }

        /// <summary>
        /// Turns a polyline into a closed outline: it takes the polygon at distance delta around
        /// the line and returns its boundary, started from the centroid. Returns null when the
        /// polyline or its polygon is null.
        /// </summary>
        internal static IPolyLine2D ComputeLimitedPolyLine(double h, IPolyLine2D polyLine)
        {
            double delta = Math.Abs(h);
            // A tolerance below 0.001 is replaced by 15, and any other value is raised to at least
            // 1. So h = 0.0005 gives 15, h = 0.5 gives 1 and h = -3 gives 3.
            delta = delta < 0.001 ? 15d : Math.Max(1d, delta);
            var box = polyLine != null ? polyLine.GetPolygon(delta) : null;
            if (box != null)
            {
                return box.BoundaryAsPolyLine(box.GetCentroid());
            }
            return null;
        }

        /// <summary>
        /// Only lines with two or more segments and a cover above 1e-06 get an offset; otherwise
        /// null is returned.
        /// </summary>
        internal static IPolyLine2D CreateOffsetPolyLine(double concreteCover, IPolyLine2D polyLine, double diameter)
        {
            if (polyLine.Segments.Count > 1 && concreteCover > 1e-06)
            {
                // The trim distance is diameter × (cover + 1). For example, diameter 0.02 and
                // cover 0.03 give 0.02 × 1.03 = 0.0206.
                return TrimOrExtend(polyLine, diameter * (concreteCover + 1d), false);
            }
            return null;
        }

        /// <summary>
        /// Entry point that fixes minimum rod stock to 1 and operation index to 0. It passes
        /// CreateReinforcement2D as the bar builder, so each bar becomes an offset Hanging element.
        /// </summary>
        internal static IList<IReinforcement2D> CreateReinforcementsAlongRegions(
            IScriptExecutionContext ctx,
            IDRModel2D model,
            Model2DGroup group,
            IList<IRegion2D> openings,
            DRMaterialReinforcement material,
            IEnumerable<Point> points,
            double diameter,
            double concreteCover,
            double referenceY,
            string name,
            string diagramName,
            string rightType,
            bool leftOffset,
            SegmentBase<Point> segment)
        {
            var minimumRodStock = 1d;
            int operationIndex = 0;
            return CreateReinforcementsCore(ctx, model, group, openings, material, points, diameter, minimumRodStock, concreteCover, referenceY, operationIndex,
                name, diagramName, rightType, leftOffset, segment, null,
                CreateReinforcement2D, AddReinforcementLengthIssue);
        }

        internal static IList<IReinforcement2D> CreateReinforcementsCore(
            IScriptExecutionContext ctx,
            IDRModel2D model,
            Model2DGroup group,
            IList<IRegion2D> openings,
            DRMaterialReinforcement material,
            IEnumerable<Point> points,
            double diameter,
            double minimumRodStock,
            double concreteCover,
            double referenceY,
            int operationIndex,
            string name,
            string diagramName,
            string rightType,
            bool leftOffset,
            SegmentBase<Point> segment = null,
            Func<bool, Type> issueTypeFactory = null,
            Func<IScriptExecutionContext, IDRModel2D, Model2DGroup, IPolyLine2D, DRMaterialReinforcement, double, double, double, string, string, bool, SegmentBase<Point>, bool, bool, IReinforcement2D> createLongBar = null,
            Func<IDRModel2D, Model2DGroup, double, double, string, int, SegmentBase<Point>, Type, bool> addLengthIssue = null)
        {
            // Fewer than two points cannot form a bar, so nothing is created and null is returned.
            if (points == null || points.Count() < 2) return null;
            IDRDesignMemberData member = Member2DHelper.GetDRDesignMemberData(ctx);
            // NaN marks "no member cover" and turns off the minimum-length check below.
            double barConcreteCover = member != null ? member.ConcreteCover : double.NaN;
            var polylines = GetLongitudinalBarPolyLines(openings, points);
            if (polylines == null || polylines.Count == 0) return null;

            if (material == null)
            {
                // Material search order: a diagram named diagramName, then any diagram whose name
                // contains " ativa", then a newly created one. The material stays null if the
                // diagram found is not a MaterialDiagramReinfSteelULS.
                PhysicalParameter pp = !string.IsNullOrEmpty(diagramName) ? model.GetPhysicalParameters().FirstOrDefault(x => x.Name == diagramName) : null;
                if (pp == null)
                {
                    pp = model.GetPhysicalParameters().FirstOrDefault(x => x.Name?.Contains(" ativa") == true);
                    if (pp == null)
                    {
                        pp = CreateSteelMaterialDiagram(ctx, model, diagramName);
                    }
                }
                material = (pp as MaterialDiagramReinfSteelULS)?.Set as DRMaterialReinforcement;

                // A second search follows the same pattern with " passiva" and
                // CreateSteelMaterialDiagramAlt.
                pp = !string.IsNullOrEmpty(diagramName) ? model.GetPhysicalParameters().FirstOrDefault(x => x.Name == diagramName) : null;
                if (pp == null)
                {
                    pp = model.GetPhysicalParameters().FirstOrDefault(x => x.Name?.Contains(" passiva") == true);
                    if (pp == null)
                    {
                        pp = CreateSteelMaterialDiagramAlt(ctx, model, diagramName);
                    }
                }
            }

            // Used below so that the first bar checks its start and the last bar checks its end; a
            // single bar checks both.
            bool oneRebar = polylines.Count == 1;
            var index = -1;
            var results = new List<IReinforcement2D>();
            foreach (var polyLine in polylines)
            {
                index++;

                bool startsOnOpeningArea = HasReinforcedOpening(model, polyLine.StartPoint);
                // A polyline with no segments is treated as not ending on an opening.
                bool endsOnOpeningArea = polyLine.Segments.Count > 0 && HasReinforcedOpening(model, polyLine.Segments.LastOrDefault().EndPoint);

                // A bar touching a reinforced opening may be as short as 0.1 even when the cover
                // is larger. For example, a cover of 0.15 gives a minimum of 0.1, while a cover of
                // 0.04 stays 0.04.
                var mGap = !double.IsNaN(barConcreteCover) && (startsOnOpeningArea || endsOnOpeningArea) ? Math.Min(0.1, barConcreteCover) : barConcreteCover;

                // Bars shorter than the minimum are never created; a small epsilon keeps a bar of
                // exactly the minimum length.
                if (!double.IsNaN(mGap) && mGap > 0.001 && polyLine.Length() < mGap - 1e-10)
                {
                    // The issue factory is asked with true. A null type from the factory skips the
                    // bar without recording anything.
                    Type issueFillGapType = issueTypeFactory != null ? issueTypeFactory(true) : typeof(IssueReinforcementLengthLessMinimum);
                    if (issueFillGapType == null)
                    {
                        continue;
                    }

                    if (addLengthIssue == null)
                    {
                        // Without a callback, the built-in issue path gets the minimum rod stock,
                        // which the callback signature does not carry.
                        ApplyReinforcementLengthIssue(model, group, diameter, minimumRodStock, concreteCover, name, ctx != null ? ctx.Index : 0, segment, issueFillGapType);
                        continue;
                    }

                    addLengthIssue(model, group, diameter, concreteCover, name, ctx != null ? ctx.Index : 0, segment, issueFillGapType);
                    continue;
                }

                if (createLongBar == null)
                {
                    Reinforcement2D reinforcement = (model.ModelFactory as IDRModelFactory2D).CreateReinforcement2D(ctx, group);
                    reinforcement.BarDiameter = diameter;
                    reinforcement.RightLongReinfEndType = rightType;
                    reinforcement.MinimumRodStock = minimumRodStock;
                    reinforcement.ConcreteCover = concreteCover;
                    reinforcement.Name = string.IsNullOrEmpty(name) ? string.Format("{0}", reinforcement.Id) : name;
                    reinforcement.ScriptIndex = ctx != null ? ctx.Index : 0;
                    reinforcement.ReferenceY = referenceY;
                    reinforcement.IsLeftOffset = leftOffset;
                    reinforcement.OperationIndex = operationIndex;
                    reinforcement.PolyLine = polyLine;
                    reinforcement.Material = material;

                    if (segment != null)
                    {
                        // Bar ends are applied before the intersection check, so the check sees
                        // the final end types.
                        segment.ApplyBarEnds(reinforcement);
                        if (!CheckEndPointIntersection(model, reinforcement, oneRebar || index == 0, oneRebar || index == polylines.Count - 1))
                        {
                            // The bar is still added to the results even when this issue is
                            // recorded.
                            ApplyIssue(model, group, reinforcement, typeof(IssueReinforcementContinuousEndOpeningIntersection));
                        }
                        segment.ApplyEnds(reinforcement, startsOnOpeningArea, endsOnOpeningArea, oneRebar);
                    }

                    results.Add(reinforcement);
                }
                else
                {
                    // A null result from the builder is dropped, so the list can hold fewer bars
                    // than there are polylines.
                    IReinforcement2D longBar = createLongBar(ctx, model, group, polyLine, material, diameter, concreteCover, referenceY, name, rightType, leftOffset, segment, startsOnOpeningArea, endsOnOpeningArea);
                    if (longBar != null)
                    {
                        results.Add(longBar);
                    }
                }
            }

            // Runs after the loop even when no bar was created; only the early null returns skip
            // it.
            MaterialHelper.RecalculateNormalForcesFor1DFrame(model);

            return results;
        }
    }
}
