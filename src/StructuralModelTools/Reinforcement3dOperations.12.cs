/*
 * Turns stirrup and rebar data into 3D rebar shapes and stirrup spacing patterns.
 * AddRebarExtensions lengthens a rebar's point list in place, using the start and end extensions
 * stored on the rebar's shape. GetRebarShapeStirrup builds such a shape from a reinforced
 * section's stirrup polyline, with hook extensions at both ends. It passes the caller's running X
 * offset by reference to calculateChanges. CalculateHookTranslateCoefficient turns two angles into
 * a stepwise correction. CreateStirrupPatterns splits a distance description into ordered spacing
 * ranges along a member. The methods in this part share no static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.BasicOperations.StructModel.ModelOperations;
using CI;
using GALVENO.StructModel.Structure;
using static SyneLin.OpenModel.Utils.Utils;
using GALVENO.StructModel.Structure.Actions;
using GALVENO.StructModel.Structure.Actions.ActionItems;
using GALVENO.StructModel.Service;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry2D.GeomTools2D;
using System.Windows;
using CI.Geometry2D.Operations.Intersection;
using Polygon2D = CI.Geometry2D.Polygon2D;
using CI.Common;
using CI.DataModel.Common;
using SyneLin.MprlManager;
using Vector = System.Windows.Vector;
using CI.BasicOperations.StructModel;
using GALVENO.StructModel.BarsModel;

namespace StructuralModelTools
{
    /// <summary>
    /// Service for shape geometry transform.
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        #region private
        /// <summary>
        /// Moves the end points of the rebar shape geometry by the rebar extensions.
        /// </summary>
        /// <param name="rebarSingle">Rebarsingle.</param>
        /// <param name="rebarShapeGeometryPoints">Rebar shape geometry points.</param>
        /// <param name="rebarShapeGeometryDistancesAlongPath">rebarShapeGeometryPoints distance alog path</param>

        public static void AddRebarExtensions(IRebarSingle rebarSingle, List<IRebarPoint3D> rebarShapeGeometryPoints, List<double> rebarShapeGeometryDistancesAlongPath)
        {
            // Every guard returns without changing the points: null inputs, fewer than two points
            // (a direction needs a neighbour point), or a distance list whose count differs from
            // the point list. The distance list is used only for this count check.
            if (rebarSingle == null)
            {
                return;
            }

            if (rebarShapeGeometryPoints == null)
            {
                return;
            }

            var rebarShapeGeometryPointsCount = rebarShapeGeometryPoints.Count;
            if (rebarShapeGeometryPointsCount <= 1)
            {
                return;
            }

            if (rebarShapeGeometryDistancesAlongPath == null)
            {
                return;
            }

            if (rebarShapeGeometryPointsCount != rebarShapeGeometryDistancesAlongPath.Count)
            {
                return;
            }

            // The extension definitions come from the rebar's shape and the path distances from
            // its parent element; if either is missing, or the parent path has no points, the
            // points stay unchanged.
            var rebarShape = rebarSingle.GetRebarShape();
            if (rebarShape == null)
            {
                return;
            }

            var rebarShapeParentElement = rebarSingle.GetRebarParentElement();
            if (rebarShapeParentElement == null)
            {
                return;
            }

            int pathPointsCount = rebarShapeParentElement.GetPathPointsCount();
			if (pathPointsCount <= 0)
			{
				return;
			}

            // Distances of the first and last parent path points; a relative start extension is
            // scaled by their difference.
            double distanceFromStart = rebarShapeParentElement.GetDistanceFromStart(0);
			double distanceFromStartLast = rebarShapeParentElement.GetDistanceFromStart(pathPointsCount - 1);

			double extensionLength = 0;
			Point3D first = null;
			Point3D last = null;

            var extensionStart = rebarShape.GetRebarExtensionStart();
            if (extensionStart != null)
            {
                if (extensionStart.IsLengthRelative())
                {
                    // A relative length is a factor on the parent path length between the first
                    // and last path points. For example, 0.1 × 2.0 gives 0.2.
                    extensionLength = extensionStart.GetLength() * (distanceFromStartLast - distanceFromStart);
                }
                else
                {
                    extensionLength = extensionStart.GetLength();
                }

                // The start direction runs from point 0 toward point 1 and is normalised, so the
                // extension length is applied in model units. The move is done on a copy, so point
                // 0 keeps its original value while the end direction is computed.
                var vectorFromStart = MathOperations.VectorFromTo(rebarShapeGeometryPoints[0], rebarShapeGeometryPoints[1]);
                vectorFromStart = vectorFromStart.Normalize;
                first = new Point3D(rebarShapeGeometryPoints[0]);
                GeometricOperations.TranslateRebarPointWithAutoDirection(first, vectorFromStart, extensionLength);
            }

            var extensionEnd = rebarShape.GetRebarExtensionEnd();
            if (extensionEnd != null)
            {
                if (extensionEnd.IsLengthRelative())
                {
                    extensionLength = extensionEnd.GetLength() * distanceFromStartLast;
                }
                else
                {
                    extensionLength = extensionEnd.GetLength();
                }

                // The end direction runs from the last point toward the second-to-last. With
                // exactly two points this reads the original point 0, because the start result has
                // not been written back yet.
                var vectorFromEnd = MathOperations.VectorFromTo(rebarShapeGeometryPoints[rebarShapeGeometryPointsCount - 1], rebarShapeGeometryPoints[rebarShapeGeometryPointsCount - 2]);
                vectorFromEnd = vectorFromEnd.Normalize;
                last = new Point3D(rebarShapeGeometryPoints[rebarShapeGeometryPointsCount - 1]);
                GeometricOperations.TranslateRebarPointWithAutoDirection(last, vectorFromEnd, extensionLength);
            }

            // Both ends are written back only after both new positions are known. Coordinates are
            // copied into the existing point objects, so the caller's list keeps the same
            // instances.
            if (first != null)
            {
                rebarShapeGeometryPoints[0].X = first.X;
                rebarShapeGeometryPoints[0].Y = first.Y;
                rebarShapeGeometryPoints[0].Z = first.Z;
            }
            if (last != null)
            {
                rebarShapeGeometryPoints[rebarShapeGeometryPointsCount - 1].X = last.X;
                rebarShapeGeometryPoints[rebarShapeGeometryPointsCount - 1].Y = last.Y;
                rebarShapeGeometryPoints[rebarShapeGeometryPointsCount - 1].Z = last.Z;
            }
        }

        /// <summary>
        /// Builds a stirrup rebar shape from the geometry returned by GetRebarShapeGeometry. Hook
        /// extensions are added at both ends only when that geometry has segments. The geometry is
        /// then passed through calculateChanges, which receives offsetXSum by reference and so can
        /// update the caller's value.
        /// </summary>
        public static IRebarShape GetRebarShapeStirrup(IReinforcedSection reinfSection, IOneStirrup stirrup, ref double offsetXSum)
        {
            var rebarShape = new RebarShape();

            var rebarShapeGeometry = GetRebarShapeGeometry(reinfSection, stirrup, out IPolyLine2D stirrupPolyline, out IList<double> distancesFromStart);

            // diameter starts as the stirrup diameter times the bar quantity. It is zero when
            // either factor is zero, which selects the fallback below.
            var diameter = StirrupDiameter.GetStirrupDiameter(stirrup) * GetBarQuantities.GetQuantity(stirrup);
            bool closed = false;
            // calculate the values of extensions
            if (rebarShapeGeometry.GetSegments().Any())
            {
                var extensionPolyline = stirrupPolyline;

                // The polyline is discretised into a polygon (max distance difference 5, unlimited
                // max distance, one level) to learn whether it is closed.
                var discretizationParams = new DiscretizationParam();
                discretizationParams.SetMaxDistDiff(5);
                discretizationParams.SetMaxDistance(double.MaxValue);
                discretizationParams.SetMaxLevel(1);
                var extensionPolygon = extensionPolyline.Discretize(discretizationParams);
                var isClockwise = extensionPolygon.IsClockwise();
                closed = extensionPolygon.IsClosed();
                if (diameter.IsEqual(0.0))
                {
                    // Fallback bending diameter is 2.5 times the stirrup diameter when that
                    // diameter equals 0.016, otherwise 4 times; for example, a 0.012 stirrup gives
                    // 0.048.
                    diameter = (StirrupDiameter.GetStirrupDiameter(stirrup).IsEqual(0.016) ? 2.5 : 4) * StirrupDiameter.GetStirrupDiameter(stirrup);
                }
                double bendingDiam = diameter;
                // The first entry of distancesFromStart, when present, overrides the computed
                // bending diameter for the start hook.
                if (distancesFromStart != null && distancesFromStart.Count > 0)
                {   // set according to the actual values (bending_diameter and diameter could vary in individual bends)
                    bendingDiam = distancesFromStart[0];
                }
                // Hook length is five stirrup diameters plus the bending diameter times π/2. A
                // 0.01 stirrup with bending diameter 0.04 gives 0.05 + 0.0628 = 0.1128.
                double extensionLength = 5 * StirrupDiameter.GetStirrupDiameter(stirrup) + ((bendingDiam * Math.PI / 2));

                Point startCornerPt = GeometricOperations.GetPoint(extensionPolyline.StartPoint);
                // startSegment comes from the first segment. startCornerPt is passed by reference
                // and, when there is more than one segment, is reset to the end of the second-last
                // segment before the last segment's vector is read. That last vector is then
                // negated.
                Vector startSegment = GeometricOperations.GetVector(extensionPolyline.GetSegment(0), ref startCornerPt, 0);
                if (extensionPolyline.GetSegmentsCount() > 1)
                {
                    startCornerPt = GeometricOperations.GetPoint(extensionPolyline.GetSegment(extensionPolyline.GetSegmentsCount() - 2).EndPoint);
                }
                Vector endSegment = GeometricOperations.GetVector(extensionPolyline.GetSegment(extensionPolyline.GetSegmentsCount() - 1), ref startCornerPt, 1) * -1;
                double hookAngle = 90;
                double hookRotation = 0;
                // A closed outline takes its hook angle and rotation from the angle between the
                // two end vectors; an open outline gets a 180-degree hook with zero rotation.
                if (closed)
                {
                    double angle = GeometricOperations.GetAngle(MathOperations.AngleBetweenTwoVectors(startSegment, endSegment));
                    hookRotation = MathOperations.SetDefaultValueForAngleParam(hookAngle, angle);
                    hookAngle = MathOperations.GetHookAngle(180 - angle, hookAngle);
                }
                else
                {
                    hookAngle = 180;
                }
                // The hooks are crossed: the start extension takes its direction from the end
                // segment and the end extension from the start segment. Each 2D (X, Y) vector is
                // mapped into the 3D vector (0, X, Y).
                rebarShape.SetRebarExtensionStart(RebarShapeManager.CreateRebarExtension(new Vector3D(0, endSegment.X, endSegment.Y), 0, hookRotation,
                    extensionLength, hookAngle, bendingDiam));

                // The end hook's bending diameter is the entry whose index equals the segment
                // count. It is used only when the list is long enough; otherwise the fallback
                // diameter stays.
                bendingDiam = diameter;
                if (distancesFromStart != null)
                {
                    if (distancesFromStart.Count > extensionPolyline.GetSegmentsCount())
                    {
                        bendingDiam = distancesFromStart[extensionPolyline.GetSegmentsCount()];
                    }
                }
                extensionLength = 5 * StirrupDiameter.GetStirrupDiameter(stirrup) + (bendingDiam * Math.PI / 2);

                rebarShape.SetRebarExtensionEnd(RebarShapeManager.CreateRebarExtension(new Vector3D(0, startSegment.X, startSegment.Y), 0, hookRotation,
                    extensionLength, hookAngle, bendingDiam));
            }
            // classicOrSwissU is true exactly when extensions were set above, that is, when the
            // geometry had segments.
            bool classicOrSwissU = false;
            if (rebarShape.GetRebarExtensionStart() != null || rebarShape.GetRebarExtensionEnd() != null)
            {
                classicOrSwissU = true;
            }

            // The shift direction given to calculateChanges is the global X axis.
            var vectorTheChange = new Vector3D(1, 0, 0);
            rebarShapeGeometry = GeometricOperations.calculateChanges(rebarShapeGeometry, classicOrSwissU, StirrupDiameter.GetStirrupDiameter(stirrup), vectorTheChange, ref offsetXSum);
            rebarShape.SetRebarGeometry(rebarShapeGeometry);

            return rebarShape;
        }

        /// <summary>
        /// Sums a stepwise correction. For a below 90, the loop runs once per whole degree from 1
        /// to the integer part of angle − a, starting from a step of 0.000375 updated through
        /// MathOperations.Avg, and the sum is negated. For a from 90 to under 180, it runs once per
        /// degree from 90 to the integer part of a minus one, starting from 0.00025 updated through
        /// MathOperations.Update. For example, a = 120 gives 30 iterations. For a of 180 or more,
        /// or angle − a below 1 when a is under 90, the result is zero.
        /// </summary>
        private static double CalculateHookTranslateCoefficient(double angle, double a)
        {
            double a1_fix = 0;

            if (MathOperations.IsSmaller(a, 90.0))
            {
                int angle_int = (int)(angle - a);    // angle without decimal part
                double bending_diameter_step_fix = 0.75 / 2 / 1000.0;
                for (int i = 1; i < angle_int + 1; i++)
                {
                    bending_diameter_step_fix = MathOperations.Avg(i, bending_diameter_step_fix);
                    a1_fix += bending_diameter_step_fix;
                }
                a1_fix *= -1;
            }
            if (MathOperations.IsBiggerOrEqual(a, 90.0))
            {
                if (MathOperations.IsSmaller(a, 180.0))
                {
                    int angle_int = (int)(a);    // angle without decimal part
                    double bending_diameter_step_fix = 0.50 / 2 / 1000.0;
                    for (int i = 90; i < angle_int; i++)
                    {
                        bending_diameter_step_fix = MathOperations.Update(i, bending_diameter_step_fix);
                        a1_fix += bending_diameter_step_fix;
                    }
                }
            }

            return a1_fix;
        }

        /// <summary>
        /// Creates the stirrup patterns.
        /// </summary>
        /// <returns>The stirrup patterns.</returns>
        /// <param name="distances"></param>
        /// <param name="memberLength"></param>
        public static IList<IRebarStirrupPattern> CreateStirrupPatterns(string distances, double memberLength)
        {
            // Each parsed tuple is (count, spacing) and covers count × spacing; a count of -1
            // marks the entry that fills the remaining length. A null parse result makes the
            // method return null.
            var parsed = ParseStirrupDistances(distances);
            if (parsed != null)
            {
                var rebarPatterns = new List<IRebarStirrupPattern>();
                var hasStart = false;
                var hasEnd = false;
                double start = 0;

                // Without a -1 entry the index becomes the list count, so every entry is laid out
                // from the start and the backward loop below does not run.
                int repeatNegativeIndex = parsed.FirstIndexOf(it => it.Item1 == -1);
                if (repeatNegativeIndex == -1)
                {
                    repeatNegativeIndex = parsed.Count;
                }

                // Entries before the fill are chained forward from 0. For example, (3, 0.1) gives
                // a pattern from 0 to 0.3, and the next pattern starts at 0.3.
                for (int i = 0; i < repeatNegativeIndex; i++)
                {
                    var tuple = parsed[i];
                    var end = start + tuple.Item1 * tuple.Item2;
                   
                    var pattern = new RebarStirrupPattern();
                    pattern.SetSpacing(tuple.Item2);
                    pattern.SetStart(start);
                    pattern.SetEnd(end);
                    pattern.SetAlignment(RebarStirrupPatternAlignment.StartToEnd);
                    rebarPatterns.Add(pattern);
                    start = end;
                    hasStart = true;
                }

                double end_ = memberLength;
                int insertNegativeIndex = rebarPatterns.Count;
                // Entries after the fill are chained backward from memberLength, processed from
                // the last entry inward. Inserting each at the same index puts them in ascending
                // position order after the start patterns.
                for (var i = parsed.Count - 1; i > repeatNegativeIndex; i--)
                {
                    var tuple = parsed[i];
                    var start_ = end_ - tuple.Item1 * tuple.Item2;
                    var pattern = new RebarStirrupPattern();
                    pattern.SetSpacing(tuple.Item2);
                    pattern.SetStart(start_);
                    pattern.SetEnd(end_);
                    pattern.SetAlignment(RebarStirrupPatternAlignment.EndToStart);
                    rebarPatterns.Insert(insertNegativeIndex, pattern);
                    end_ = start_;
                    hasEnd = true;
                }

                // The fill spans from the end of the start patterns to the beginning of the end
                // patterns and is inserted between the two groups. For example, (3, 0.1), fill
                // 0.2, (2, 0.15) with memberLength 3 gives 0–0.3, then a fill from 0.3 to 2.7 at
                // spacing 0.2, then 2.7–3.0. No fill is added when the two ends meet.
                repeatNegativeIndex = parsed.FirstIndexOf(it => it.Item1 == -1);
                if (repeatNegativeIndex != -1)
                {
                    if (!MathOperations.IsEqual(start, end_))
                    {
                        var tuple = parsed[repeatNegativeIndex];
                        // The fill's alignment comes from GetDefaultAlignment, based on which
                        // sides have fixed patterns.
                        var alignment = GetDefaultAlignment(hasStart, hasEnd);

                        RebarStirrupPattern pattern = new RebarStirrupPattern();
                        pattern.SetSpacing(tuple.Item2);
                        pattern.SetStart(start);
                        pattern.SetEnd(end_);
                        pattern.SetAlignment(alignment);
                        rebarPatterns.Insert(insertNegativeIndex, pattern);
                    }
                }

                return rebarPatterns;
            }

            return null;
        }


        #endregion
    }
}
