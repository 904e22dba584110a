/*
 * Turns a list of 2D local points into 3D reinforcement bars clipped to member shapes, and lays
 * out hooks on existing bars. BuildReinforcements checks its input and gets polylines from
 * BuildPolyLines, which chains the points with BuildPolyLine and splits the result by the member
 * shapes. When no material is given it takes one from the model's physical parameters. For each
 * resulting line it then either builds a bar through the model factory or hands the line to
 * createReinfFunc. Lines that collapse to the offset length are reported as issues instead of
 * becoming bars. The layout methods find the owner member shape, or a central line taken from
 * reference line data, and a reverse predicate from the bar's reinforcement operation, then
 * compute hook normals.
 */
using CI;
using CI.Common;
using CI.VelsadexAdapter;

using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;

using CI.Material;
using CI.Math;

using SyneLin.AnalysisModelMesher;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignDRModel2DClearSript;

using Singletons;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign
{
    public static partial class Reinforcement3DHelper
    {
        internal static IList<IReinforcement3D> BuildReinforcements(IScriptExecutionContext ctx, IDRModel3D model,
            Model3DGroup reinfEntityGroup, IList<IRegion2D> memberShapes, DRMaterialReinforcement material, IEnumerable<Point> localPoints,
            double height, double startHookValue, double rightAngleHookValue, double endHookValue, double diameter, int stirrupQuantityLeg,
            string type, string typeAux, string headCover, bool canVibrate,
            IMatrix44 flip, SegmentBase<IPoint3D> segments = null, Func<bool, Type> issueTypeFunc = null, Func<IScriptExecutionContext, IDRModel3D, Model3DGroup, IPolyLine3D, DRMaterialReinforcement,
            double, double, double, string, string, bool, SegmentBase<IPoint3D>, bool, bool, IReinforcement3D> createReinfFunc = null,
            Func<IDRModel3D, Model3DGroup, double, double, string, int, SegmentBase<IPoint3D>, Type, bool> checkLengthFunc = null)
        {
            // Fewer than two points cannot form a segment, so the caller gets null rather than an
            // empty list.
            if (localPoints == null || localPoints.Count() < 2)
            {
                return null;
            }

            var memberData = ctx.GetTargetMemberData();

            // NaN stands for "no member data" and later turns off both the end clamp and the
            // zero-offset check.
            var reinfOffset = memberData != null ? memberData.ReinforcementOffset : double.NaN;

            // BuildPolyLines also returns null when memberShapes is null or empty, so that case
            // ends here with null too.
            var reinfLines = BuildPolyLines(memberShapes, localPoints, height, flip);
            if (reinfLines == null || reinfLines.Count() == 0)
            {
                return null;
            }

            if (material == null)
            {
                // Lookup order is: a beam parameter named typeAux (tried only when typeAux is
                // non-empty), then the first column parameter, and finally a newly created steel
                // diagram.
                var reinfParam = (!string.IsNullOrEmpty(typeAux)
                                    ? model.getPhysicalParameters().FirstOrDefault(p => p.Type == PhysicalParameterType.BeamReinfSteelLauULS && p.Name.EqualsIgnoreCase(typeAux))
                                    : null) ??
                                model.getPhysicalParameters().FirstOrDefault(p => p.Type == PhysicalParameterType.ColumnReinfSteelLauULS) ??
                                ReinforcementHelper.CreateSteelMaterialDiagram(ctx, model, typeAux);

                material = (reinfParam as MaterialDiagramReinfSteelULS).Material as DRMaterialReinforcement;

                // Same three-step lookup for the mechanical diagram, using the alternative creator
                // as the last resort.
                reinfParam = (!string.IsNullOrEmpty(typeAux)
                                  ? model.getPhysicalParameters().FirstOrDefault(p => p.Type == PhysicalParameterType.BeamReinfSteelMechULS && p.Name.EqualsIgnoreCase(typeAux))
                                  : null) ??
                                  model.getPhysicalParameters().FirstOrDefault(p => p.Type == PhysicalParameterType.ColumnReinfSteelMechULS) ??
                                  ReinforcementHelper.CreateSteelMaterialDiagramAlt(ctx, model, typeAux);
            }

            // True only when clipping produced exactly one line; ApplyEnds receives it to treat a
            // single open bar differently.
            bool simpleOpenedReinfBar = reinfLines.Count() == 1;
            var bars = new List<IReinforcement3D>();

            foreach (var reinfLine in reinfLines)
            {
                // The end flags feed both the offset clamp below and the end handling of the built
                // bar.
                bool startsOutOfMember = IsPointOutOfMember(model, reinfLine[0].StartPoint);
                bool endsOutOfMember = reinfLine.Count > 0 && IsPointOutOfMember(model, reinfLine[reinfLine.Count - 1].EndPoint);
                
                // Example: with offset 0.25 and either end outside the member the item offset
                // becomes 0.1; with offset 0.05 it stays 0.05; with both ends inside it stays
                // 0.25.
                double itemOffset = !double.IsNaN(reinfOffset) && (startsOutOfMember || endsOutOfMember) ? Math.Min(0.1, reinfOffset) : reinfOffset;

                // Only an offset within 0.001 of zero reaches the length test, and only a line
                // whose length equals that offset within 1e-10, in effect a zero-length line, is
                // diverted from bar creation.
                if (!double.IsNaN(itemOffset) && itemOffset.IsEqual(0, 0.001))
                {
                    if (reinfLine.GetLength().IsEqual(itemOffset, 1e-10))
                    {
                        // The issue type comes from issueTypeFunc(true) when that delegate is
                        // supplied; otherwise it is the minimum-length issue.
                        Type reinfMemberShapeFarFromCenterLineIssueTypeException = issueTypeFunc != null
                            ? issueTypeFunc(true)
                            : typeof(IssueReinforcementLengthLessMinimum);

                        // A null issue type means the line is dropped with nothing recorded.
                        if (reinfMemberShapeFarFromCenterLineIssueTypeException == null)
                        {
                            continue;
                        }

                        if (checkLengthFunc == null)
                        {
                            // Without checkLengthFunc the default issue recording runs; on both
                            // paths the line adds no bar to the result.
                            CreateReinforcementOpenedBar(model, reinfEntityGroup, startHookValue, rightAngleHookValue, endHookValue, type, ctx != null ? ctx.ReinoperationId : 0, segments, reinfMemberShapeFarFromCenterLineIssueTypeException);
                            continue;
                        }

                        checkLengthFunc(model, reinfEntityGroup, startHookValue, endHookValue, type, ctx != null ? ctx.ReinoperationId : 0, segments, reinfMemberShapeFarFromCenterLineIssueTypeException);
                        continue;
                    }
                }

                if (createReinfFunc == null)
                {
                    var reinforcement = (model.DRModelFactory as IDRModelFactory3D).CreateReinforcement(ctx, reinfEntityGroup);
                    reinforcement.StartHookValue = startHookValue;
                    reinforcement.HeadCover = headCover;
                    reinforcement.Multiplier = 1d;
                    reinforcement.EndHookValue = endHookValue;
                    // An empty type gets a generated name, for example "Reinforcement 7" for a bar
                    // whose Id is 7.
                    reinforcement.ReinforcementType = string.IsNullOrEmpty(type)
                                        ? string.Format("Reinforcement {0}", reinforcement.Id)
                                        : type;
                    // Without a context the operation id is 0, the same fallback used for the
                    // issue calls above.
                    reinforcement.ReinoperationId = ctx != null ? ctx.ReinoperationId : 0;
                    reinforcement.Diameter = diameter;
                    reinforcement.CanVibrate = canVibrate;
                    reinforcement.StirrupQuantityLegs = stirrupQuantityLeg;
                    reinforcement.Line = reinfLine;
                    reinforcement.PhysicalParameter = material;

                    // Segments first copy their bar-end settings, then adjust the ends using the
                    // out-of-member flags and the single-bar flag.
                    if (segments != null)
                    {
                        segments.ApplyBarEnds(reinforcement);
                        segments.ApplyEnds(reinforcement, startsOutOfMember, endsOutOfMember, simpleOpenedReinfBar);
                    }

                    bars.Add(reinforcement);
                }
                else
                {
                    // The custom factory gets the same line, material and end flags; a null result
                    // is skipped, so the returned list can be shorter than reinfLines.
                    var reinforcement = createReinfFunc(ctx, model, reinfEntityGroup, reinfLine, material, startHookValue, endHookValue,
                        diameter, type, headCover, canVibrate, segments, startsOutOfMember, endsOutOfMember);

                    if (reinforcement != null)
                    {
                        bars.Add(reinforcement);
                    }
                }
            }

            // Runs once after the loop, even when no bar was added.
            MaterialHelper.TryActivateViewBarLevelEvents(model);
            return bars;
        }


        /// <summary>
        /// Returns null for missing or empty member shapes; otherwise builds a single polyline and
        /// lets the member shapes split it into the lines returned.
        /// </summary>
        internal static IList<IPolyLine3D> BuildPolyLines(IList<IRegion2D> memberShapes, IEnumerable<Point> localPoints, double height, IMatrix44 flip)
        {
            if (memberShapes == null || memberShapes.Count() == 0)
            {
                return null;
            }

            var line2d = BuildPolyLine(localPoints, height);

            return IReinf0DHelper.GetLinesFromMemberShapes(memberShapes, line2d, flip);
        }

        /// <summary>
        /// Chains consecutive points into segments that share end points, so n points give n-1
        /// segments; for example three points give two segments, and fewer than two give an empty
        /// polyline. Each 2D point is placed in 3D with the ZY projection at the given height.
        /// </summary>
        internal static IPolyLine3D BuildPolyLine(IEnumerable<Point> localPoints, double height)
        {
            var pl = new PolyLine3D();

            IPoint3D start = null;
            for (int i = 1; i < localPoints.Count(); i++)
            {
                if (i == 1)
                {
                    start = localPoints.ElementAt(0).ToPoint3DYZ(Projection2D.ZY, height);
                }

                var end = localPoints.ElementAt(i).ToPoint3DYZ(Projection2D.ZY, height);

                pl.Add(new LineSegment3D { StartPoint = start, EndPoint = end });

                start = end;
            }

            return pl;
        }

        /// <summary>
        /// Returns the input shape of the owner of the first owner part, or null when the bar has
        /// no owner parts or that part is null.
        /// </summary>
        public static IRegion2D GetReinfOwnerMemberInputShape(IDRModel3D model, IReinforcement3D bar)
        {
            var parts = bar.GetReinfOwnerMemberParts(model.Model3D);

            if (parts != null)
            {
                if (parts.Count > 0)
                {
                    MemberPart3D part = parts.FirstOrDefault();

                    if (part == null)
                    {
                        return null;
                    }

                    return model.Model3D.GetMemberOwnerShape(part.Owner);
                }
            }

            return null;
        }

        /// <summary>
        /// Picks a reverse predicate from the attributes of the bar's reinforcement operation,
        /// checked in this order: hanging gives false; inclined, not bend-up, with both inclination
        /// angles missing or within 0.001 of zero gives false; around-device gives true. Every
        /// other case, including an unknown operation id, gives null.
        /// </summary>
        public static Func<bool> GetReverseEndTypeNormalVectorFuncs(IDRModel3D model, int reinfOperationId)
        {
            var entityGroup = model.Model3D.GetReinfOperationEntities().FirstOrDefault(p => p.Id == reinfOperationId);

            if (entityGroup != null)
            {
                if (entityGroup.HasAttribute<IHangingParam>())
                {
                    return () => false;
                }
                else if (entityGroup.HasAttribute<IInclinedReinfBarParam>())
                {
                    var inclinedReinfBarParam = entityGroup.GetAttributesOfType<IInclinedReinfBarParam>().FirstOrDefault();

                    if (inclinedReinfBarParam != null)
                    {
                        if (inclinedReinfBarParam.Type != InclinedReinfBarType.BendUp)
                        {
                            if (!inclinedReinfBarParam.HasEndInclinationAngle() || inclinedReinfBarParam.EndInclinationAngle.AlmostEqual(0, 0.001))
                            {
                                if (!inclinedReinfBarParam.HasStartInclinationAngle() || inclinedReinfBarParam.StartInclinationAngle.AlmostEqual(0, 0.001))
                                {
                                    return () => false;
                                }
                            }
                        }
                    }
                }
                else if (entityGroup.HasAttribute<IReinfAroundDeviceParam>())
                {
                    return () => true;
                }
            }

            return null;
        }

        /// <summary>
        /// Layout steps: find the owner part and its shape, then prefer a central line found from
        /// reference line data, pick the reverse predicate, and compute hook normals at a right
        /// angle.
        /// </summary>
        internal static void ProcessReinforcementLayout(IDRModel3D model, IReinforcement3D bar, double startHook90degreeAngle, double endHook90degreeAngle)
        {
            var parts = bar.GetReinfOwnerMemberParts(model.Model3D);
            // A bar with no owner parts gets no layout.
            if (parts == null || parts.Count == 0)
            {
                return;
            }

            var part = parts.FirstOrDefault();

            var region = part != null ? model.Model3D.GetMemberOwnerShape(part.Owner) : null;

            IRegion2D customRegion = null;

            IList<int> item = null;

            var refLineData = model.Model3D.GetMemberRefLineData(item);

            Func<bool> reverseFunc = null;
            if (refLineData != null)
            {
                var lineData = refLineData.GetCommonRefLineDataByPart(part.Owner);

                var line = region != null ? ((IRegion2D)region).WallLine(): null;

                // The central line is searched among the part's common reference lines, matched
                // against the wall line of the owner shape.
                customRegion = lineData != null ? model.Model3D.FindCentralLine(lineData.RefLines, line, FindPolyLineIndex) : null;
            }

            reverseFunc = GetReverseEndTypeNormalVectorFuncs(model, bar.ReinoperationId);

            // A central line, when one was found, takes precedence over the owner shape; the angle
            // passed is 90 degrees in radians.
            ProcessReinforcementLayout(customRegion ?? region, part, bar, startHook90degreeAngle, endHook90degreeAngle, (Math.PI / 2), reverseFunc);
        }

        /// <summary>
        /// Computes hook normals for the bar's line in the given region, then passes them with the
        /// bar's initial local axis system to the final layout step.
        /// </summary>
        internal static void ProcessReinforcementLayout(IRegion2D region, MemberPart3D part, IReinforcement3D bar, double startHook90degreeAngle, double endHook90degreeAngle, double angle, Func<bool> reverseFunc)
        {
            var hookLine = bar.CalcHookNormals(bar.Line, region, angle, reverseFunc);

            ProcessReinforcementLayout(part, bar, bar.InitialLocalAxisSystem, startHook90degreeAngle, endHook90degreeAngle, hookLine);
        }
    }
}
