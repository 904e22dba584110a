/*
 * Builds reinforcement around openings in two ways. The 3D builder takes one corner of an opening
 * polygon, finds the bisector of its two edges and places a row of short bars across that bisector
 * at growing distances. Each bar becomes 3D reinforcements through Member3DHelper and
 * Reinforcement3DHelper and is tagged as diagonal, while a mutable segment and a mark counter are
 * shared with the caller. The 2D placer gathers the distinct member parts crossed by existing bar
 * rows, picks the one with the shortest Bezier length and plants every bar of every row around it.
 */
using CI.Common.UI.Commands;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections;
using CI;
using CI.UndoRedoService.Commanding;
using CI.UndoRedoService;
using CI.Common.Commanding;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;
using GALVENO.UI;
using Singletons;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateReinfAroundOpeningCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Returns null when index is out of range or the corner does not lie in the member;
        /// otherwise returns a list, which is empty when frontCount is zero. markNumber is advanced
        /// once per built set, so the caller sees the next free mark.
        /// </summary>
        private static List<Reinforcement3D> BuildReinfAroundOpening3D(IScriptExecutionContext scriptContext, 
            IDRModel3D member, 
            Model3DGroup group,
            IList<IRegion2D> notRemoveRegions, 
            DRMaterialReinforcement material,
            SegmentBase<IPoint3D> segment,
            IList<Point> opening, int index,
            double concreteCover, double barsDistance, double additionalLenght, double offset1, double offset2,
            double prolongationLenght_x, double prolongationLenght_y, double additionalLenght_y,
            int frontCount, string additionalMark, string additionMark, bool areaRestrictions,
            IMatrix44 transform, ref int markNumber)
        {
            if (index >= opening.Count)
            {
                return null;
            }

            Point point = opening[index];
            // Neighbours wrap around, so vertex 0 pairs with the last vertex and the last vertex
            // pairs with vertex 0.
            Point nextPoint = index == 0 ? opening[opening.Count - 1] : opening[index - 1];
            Point backPoint = index + 1 == opening.Count ? opening[0] : opening[index + 1];
            Vector vectorPB = nextPoint - point;
            vectorPB.Normalize();
            Vector vectorPN = backPoint - point;
            vectorPN.Normalize();
            // The sum of the two unit edge vectors points along the bisector of the corner angle,
            // into the space between the edges.
            var vectorPBPN = vectorPB + vectorPN;
            vectorPBPN.Normalize();

            // Nudging 0.001 along the bisector tests which side of the corner is solid concrete,
            // rather than the boundary point itself.
            Point point3DSearchMember = point + 0.001d * vectorPBPN;

            if (!Member3DHelper.ContainsPointInSweptSolid(member, point3DSearchMember))
            {
                return null;
            }

            var reinforcements = new List<Reinforcement3D>();

            double thickness = MemberHelper.GetThickness(member.CrossSection, concreteCover, false);

            // Rotating the bisector 90 degrees gives the direction along which each bar is laid
            // out.
            var vVBottom = new Vector(-vectorPBPN.Y, vectorPBPN.X);
            vVBottom.Normalize();

            for (var index1 = 0; index1 < frontCount; index1++)
            {
                // Each bar is a segment of length additionalLenght centred on the bisector. For
                // example, with prolongation 0.1, cover 0.04 and spacing 0.05, bar index1 = 1 is
                // centred 0.1 + 0.02 + 0.05 = 0.17 from the corner.
                Point reinfPoint1 = point + vectorPBPN*(prolongationLenght_x + concreteCover/2d + index1*barsDistance) -
                                    vVBottom*additionalLenght/2d;
                Point reinfPoint2 = point + vectorPBPN*(prolongationLenght_x + concreteCover/2d + index1*barsDistance) +
                                    vVBottom*additionalLenght/2d;

                List<Point> pointsForPolygon = new List<Point>();
                pointsForPolygon.Add(reinfPoint1);
                pointsForPolygon.Add(reinfPoint2);

                List<Point> polygonPoints = pointsForPolygon;
                var polygon = new CI.Geometry2D.Polygon2D(polygonPoints);
                // offset1 wins unless it is zero within 0.001, in which case offset2 is used.
                double offset = !offset1.IsZero(0.001) ? offset1 : offset2;

                double centralAngle;
                var innerLineDictionary = Member3DHelper.GetInnerLineDictionary(member,
                    polygon, prolongationLenght_y, concreteCover, offset,
                    out centralAngle,
                    double.NaN);

                var tempCollection = new List<IReinforcement3D>();
                // Each dictionary value gives one position in the XZ projection, and the bar's two
                // end points are lifted to 3D at that position.
                foreach (var kvpDick in innerLineDictionary)
                {
                    var val = kvpDick.Value;
                    var s1Point = polygon.FirstOrDefault().ToPoint3D(Projection2D.XZ, val);
                    var s2Point = polygon.LastOrDefault().ToPoint3D(Projection2D.XZ, val);
                    // The shared segment is overwritten on every pass, so it must be set before
                    // BuildReinforcements reads it.
                    segment.SetPoints(s1Point, s2Point);

                    // The pre-increment gives every built set a new consecutive mark number.
                    tempCollection.AddRange(Reinforcement3DHelper.BuildReinforcements(scriptContext, member,
                        group, notRemoveRegions, material, polygonPoints, val, concreteCover, prolongationLenght_y,
                        thickness, additionalLenght_y, ++markNumber, additionalMark, string.Empty, additionMark,
                        areaRestrictions, transform, segment, GetReinforcementCommandType, null, null));
                }

                if (tempCollection != null)
                {
                    // Only Reinforcement3D instances are kept, and each is marked as a diagonal
                    // cage bar before being collected.
                    var reinf3Ds = tempCollection.OfType<Reinforcement3D>();
                    //add diagonal meaning
                    foreach (var fone in reinf3Ds)
                    {
                        fone.SetReinfBarInCageType(ReinfBarInCageType.Diagonal);
                        reinforcements.Add(fone);
                    }
                }
            }
            return reinforcements;
        }

        /// <summary>
        /// The default divisionRatio of 2 is passed to the inner-line split for every bar.
        /// </summary>
        internal static void PlaceReinfAroundOpenings2D(IDRModel2D member,
            IDictionary<double, List<Reinforcement2D>> reinforcementRowsDictionary,
            double concreteCover, bool reinfPosEqualMaterial, int divisionRatio = 2)
        {
            var transform = Member2DHelper.GetModelTransformMatrix();

            var memberParts = MemberHelper.GetMemberParts(member.CrossSection);
            // The number of opening parts caps how many intersecting member parts are collected.
            // When it is zero, nothing is collected and the method returns.
            var maxOpenings = memberParts.Count(p => p == MemberPart.Opening);
            var memberPart2DCollection = new List<MemberPart2D>();
            foreach (var reinforcementRow in reinforcementRowsDictionary.Values)
            {
                // The cap is checked only before each bar, so one bar's intersections can push the
                // collection past maxOpenings.
                for (var i = 0; i < reinforcementRow.Count && memberPart2DCollection.Count < maxOpenings; i++)
                {
                    var intersectingMemberPart =
                        CrossSection2DHelper.GetIntersectingMemberPart(reinforcementRow[i], member.CrossSection);
                    if (intersectingMemberPart == null)
                    {
                        continue;
                    }
                    if (intersectingMemberPart.Count <= 0)
                    {
                        continue;
                    }
                    foreach (var memberPart2D in intersectingMemberPart)
                    {
                        // Parts are de-duplicated by Id, because several bars can cross the same
                        // part.
                        if (memberPart2DCollection.Any(mp => mp.Id == memberPart2D.Id))
                        {
                            continue;
                        }
                        memberPart2DCollection.Add(memberPart2D);
                    }
                }
            }

            if (memberPart2DCollection.Count == 0)
            {
                return;
            }

            // Of the collected parts, the one with the shortest Bezier length is the only one
            // reinforced, and its kind selects the search region.
            var closestMemberPartOpening = memberPart2DCollection.MinBy(m => m.BezierInfo.Length);
            var searchRegion = CrossSection2DHelper.GetCommonRegionOrDefault(member.CrossSection,
                closestMemberPartOpening.Kind);

            Func<bool> isInsideWallFunc = null;
            foreach (var kvpDick in reinforcementRowsDictionary)
            {
                foreach (var reinf2d in kvpDick.Value)
                {
                    // The inside-wall test is built from each bar's own kind.
                    isInsideWallFunc = Member2DHelper.GetIsInsideWallFunc(member, reinf2d.Kind);
                    // Inner lines are computed from the chosen opening, the bar's width and the
                    // row key.
                    var horizontalInnerLinesDictionary =
                        CreateReinforcementNetWholeWallCommand.GetInnerLineDictionary(
                            closestMemberPartOpening, reinf2d.Width, divisionRatio, kvpDick.Key, false);
                    // The inside-wall test is applied only when reinfPosEqualMaterial is set;
                    // otherwise null is passed and bars are planted without it.
                    if (reinfPosEqualMaterial)
                    {
                        ReinforcementHelper.Plant1DReinf(searchRegion, closestMemberPartOpening, reinf2d,
                            transform, horizontalInnerLinesDictionary, kvpDick.Key, concreteCover, isInsideWallFunc);
                    }
                    else
                    {
                        ReinforcementHelper.Plant1DReinf(searchRegion, closestMemberPartOpening, reinf2d,
                            transform, horizontalInnerLinesDictionary, kvpDick.Key, concreteCover, null);
                    }
                }
            }
        }
    }
}
