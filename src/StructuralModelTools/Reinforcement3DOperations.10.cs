/*
 * Turns one rebar into lists of 3D polylines, choosing between two routes by its source type. For
 * externally imported rebars, the visual polyline is approximated and optionally given hooks,
 * producing a single geometry. For internally generated rebars, both the rebar shape and its
 * parent element are approximated into points with path distances. These are converted by
 * GetLocalValueForPointsAndDistance and split into segments by the existing pattern parts. Each
 * segment is then projected onto the parent element through per-point local coordinate systems,
 * and every projected group becomes a polyline with relative positions. The rebar's own point list
 * is overwritten with the approximated shape points along the way.
 */
using BasicTypes;
using CI.Common;
using CI.Geometry;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ReinforcedSection;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    /// <summary>
    /// This is a collection of static function for rebar geometry manipulation.
    /// </summary>
    public static partial class Reinforcement3DOperations
    {        
        /// <summary>
        /// Projects the rebar shape to the rebar parent element and returns the projected points per segment in rebarParentElementPointsProjected.
        /// Returns an empty list if rebarParentElement or rebarParentElementPointsMerged are null.
        /// </summary>
        /// <param name="rebarShapePointMerged"></param>
        /// <param name="rebarParentElementPointsMerged"></param>
        /// <param name="rebarParentElementPointsMergedDistancesAlongPath"></param>
        /// <param name="rebarParentElement"></param>
        /// <param name="translationInLCSys">vector to translate inside LCSys</param>
        /// <param name="rebarParentElementPointsProjected"></param>
        public static void ProjectRebarShapeToRebarParentElement(
            List<IRebarPoint3D> rebarShapePointMerged,
            List<IRebarPoint3D> rebarParentElementPointsMerged,
            List<double> rebarParentElementPointsMergedDistancesAlongPath,
            IRebarParentElementBase rebarParentElement,
            Vector3D translationInLCSys,
            out List<List<RebarPoint3DProjected>> rebarParentElementPointsProjected)
        {
            // The output list is created before any check, so callers get a non-null list that
            // stays empty when an early return is taken.
            rebarParentElementPointsProjected = new List<List<RebarPoint3DProjected>>();
            if (rebarParentElementPointsMerged == null || rebarParentElementPointsMerged.Count <= 0)
            {
                return;
            }
            if (rebarParentElement == null)
            {
                return;
            }
            if (rebarParentElementPointsMergedDistancesAlongPath == null || rebarParentElementPointsMergedDistancesAlongPath.Count <= 0)
            {
                return;
            }
            // Distances run parallel to the parent points, one per point, and a count mismatch
            // throws; shape points, when given, must likewise match one-for-one.
            if (rebarParentElementPointsMergedDistancesAlongPath.Count != rebarParentElementPointsMerged.Count)
            {
                throw new Exception();
            }
            // Shape points are optional; when null, the depth correction added below stays zero.
            if (rebarShapePointMerged != null)
            {
                if (rebarShapePointMerged.Count != rebarParentElementPointsMerged.Count)
                {
                    throw new Exception();
                }
            }

            // create virtual path from point distances along element
            var rebarParentElementPointsCoordsAlongPath = new List<double>();
            // Distances are normalised by the parent length, so a distance of 1.5 on a length of 6
            // gives 0.25; a zero length makes the double division yield infinity, or NaN for a
            // zero distance.
            double rebarParentElementLength = rebarParentElement.Length;
            for (int i = 0; i < rebarParentElementPointsMerged.Count; i++)
            {
                rebarParentElementPointsCoordsAlongPath.Add(rebarParentElementPointsMergedDistancesAlongPath[i] / rebarParentElementLength);
            }

            // project individual rebar merged points perpendicular to rebar parent element
            List<List<LCSysAtPath>> lcSysesAtPath;
            List<List<double>> relativePositionsOut;
            List<List<IRebarPoint3D>> rebarParentElementPointsInOneSegment;
            List<List<IRebarPoint3D>> rebarShapePointsInOneSegment;
            // The four outputs are read below as parallel lists, indexed first by group j and then
            // by point k, so the checks that follow compare their group counts before any
            // indexing.
            GetRebarParentElementPointsInOneSegment(rebarShapePointMerged, rebarParentElementPointsMerged, rebarParentElementPointsCoordsAlongPath, rebarParentElement,
                rebarParentElementLength,
                out lcSysesAtPath,
                out relativePositionsOut,
                out rebarShapePointsInOneSegment,
                out rebarParentElementPointsInOneSegment);

            if (rebarShapePointsInOneSegment.Count != rebarShapePointsInOneSegment.Count)
            {
                return;
            }
            // On a count mismatch, the method returns before anything is added, so the result is
            // empty.
            if (rebarParentElementPointsInOneSegment.Count != lcSysesAtPath.Count)
            {
                return;
            }
            if (lcSysesAtPath.Count != relativePositionsOut.Count)
            {
                return;
            }

            for (int j = 0; j < rebarParentElementPointsInOneSegment.Count; j++)
            {
                // Stays null when no shape points were passed, which leaves zDepthFix at the
                // origin for every point of the group.
                List<IRebarPoint3D> rebarShapePointsOne = null;

                if (rebarShapePointMerged != null)
                {
                    rebarShapePointsOne = rebarShapePointsInOneSegment[j];
                }
                var rebarParentElementPointsOne = rebarParentElementPointsInOneSegment[j];
                var lcSysesAtPathInternal = lcSysesAtPath[j];
                var relativePositionsInternal = relativePositionsOut[j];

                if (rebarParentElementPointsOne != null && lcSysesAtPathInternal != null)
                {
                    var rebarParentElementPointsProjectedOne = new List<RebarPoint3DProjected>();
                    for (int k = 0; k < rebarParentElementPointsOne.Count; k++)
                    {
                        // Scratch point: it first carries the translation, and is later reused to
                        // carry the shape point's Y and Z.
                        RebarPoint3D projectedPoint = new RebarPoint3D(0, 0, 0);

                        // The forward matrix is stored on the result, while the inverted matrix
                        // carries all local offsets into the frame in which the parent points are
                        // added up.
                        IMatrix44 transM = lcSysesAtPathInternal[k].TransformationMatrix;
                        IMatrix44 transMInv = lcSysesAtPathInternal[k].TransformationMatrixInverted;
                        // The local-system AsLocal vector, passed through the inverted matrix,
                        // becomes the third offset added to the parent point.
                        Vector3D asLocal = transMInv.Multiply3(lcSysesAtPathInternal[k].AsLocal);
                        double relativePosition = relativePositionsInternal[k];

                        // Copying the translation into a point lets TransformPoint map it from
                        // local coordinates into the parent's frame.
                        projectedPoint.X = translationInLCSys.DirectionX;
                        projectedPoint.Y = translationInLCSys.DirectionY;
                        projectedPoint.Z = translationInLCSys.DirectionZ;

                        IPoint3D paralelProjectedPoint = transMInv.TransformPoint(projectedPoint);

                        IPoint3D zDepthFix = new RebarPoint3D(0, 0, 0);//the SW calculate moment bending with z rebar position z ParentElement section, so for rebar parallel to the ParentElement axis it is bigger when angle Relative
                        if (rebarShapePointsOne != null)
                        {
                            // X is zeroed, so only the cross-section Y and Z of the shape point
                            // shift the result; the position along the axis comes from the parent
                            // point itself.
                            projectedPoint.X = 0;
                            projectedPoint.Y = rebarShapePointsOne[k].Y;
                            projectedPoint.Z = rebarShapePointsOne[k].Z;
                            zDepthFix = transMInv.TransformPoint(projectedPoint);
                        }

                        // The result starts as a copy built from the parent point and then
                        // receives three offsets: translation, depth fix and AsLocal. If all three
                        // are zero, the projected point equals the parent point.
                        var point = new RebarPoint3DProjected(rebarParentElementPointsOne[k]);
                        point.X += paralelProjectedPoint.X + zDepthFix.X + asLocal.DirectionX;
                        point.Y += paralelProjectedPoint.Y + zDepthFix.Y + asLocal.DirectionY;
                        point.Z += paralelProjectedPoint.Z + zDepthFix.Z + asLocal.DirectionZ;

                        if (rebarParentElementPointsOne[k] == null)
                        {
                            point.Ksi_LCSx = 0.0;
                        }
                        // The relative position returned by the helper for this point is what gets
                        // stored as the rotational angle.
                        point.LCSys = transM;
                        point.LCSysRotationalAngle = relativePosition;
                        rebarParentElementPointsProjectedOne.Add(point);
                    }
                    // Groups whose point list or coordinate-system list is null are skipped, so
                    // the result can hold fewer groups than the helper returned.
                    rebarParentElementPointsProjected.Add(rebarParentElementPointsProjectedOne);
                }
            }
        }

        /// <summary>
        /// Converts IRebarSingle into a list of IRebarSingleGeometry.
        /// </summary>
        public static void ConvertRebarSingleToRebarSingleGeometry(IRebarSingle rebarSingle,
            ReinforcementSourceType reinforcementSourceMode,
            double stepAngleDeg,
            IList<IRebarPatternBase> existingPartsPattern,
            out List<List<IRebarSingleGeometry>> rebarSingleOut,
            out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            // Convenience overload with no hooks, no bends, a bend radius of 0 and an arc step of
            // 1 degree.
            ConvertRebarSingleToRebarSingleGeometry(rebarSingle,
                reinforcementSourceMode,
                stepAngleDeg,
                existingPartsPattern,
                false,
                false,
                0,
                1,
                out rebarSingleOut,
                out rebarSingleOutRelativePositions);
        }
        /// <summary>
        /// Converts IRebarSingle into a list of IRebarSingleGeometry.
        /// </summary>
        public static void ConvertRebarSingleToRebarSingleGeometry(IRebarSingle rebarSingle,
            ReinforcementSourceType reinforcementSourceMode,
            double stepAngleDeg,
            IList<IRebarPatternBase> existingPartsPattern,
            bool addHooks,
            bool addBend,
            double radiusBendAll,
            double arcStepAngleBendDeg,
            out List<List<IRebarSingleGeometry>> rebarSingleOut,
            out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            // The source mode picks the conversion route; any other enum value throws
            // ArgumentOutOfRangeException.
            if (reinforcementSourceMode == ReinforcementSourceType.InternalGenerated)
            {
                ConvertRebarSingleToRebarSingleGeometryIntenalSource(rebarSingle,
                    stepAngleDeg,
                    existingPartsPattern,
                    addHooks,
                    addBend,
                    radiusBendAll,
                    arcStepAngleBendDeg,
                    out rebarSingleOut,
                    out rebarSingleOutRelativePositions);
            }
            else if (reinforcementSourceMode == ReinforcementSourceType.ExternalImported)
            {
                ConvertRebarSingleToRebarSingleGeometryExternalSource(rebarSingle,
                    stepAngleDeg,
                    existingPartsPattern,
                    addHooks,
                    addBend,
                    radiusBendAll,
                    arcStepAngleBendDeg,
                    out rebarSingleOut,
                    out rebarSingleOutRelativePositions);
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Approximates the visual polyline at stepAngleDeg and returns one outer list holding at
        /// most one geometry. Relative positions are always null on this route, and
        /// existingPartsPattern is passed in but not read here.
        /// </summary>
        private static void ConvertRebarSingleToRebarSingleGeometryExternalSource(IRebarSingle rebarSingle,
            double stepAngleDeg,
            IList<IRebarPatternBase> existingPartsPattern,
            bool addHooks,
            bool addBend,
            double radiusBendAll,
            double arcStepAngleBendDeg,
            out List<List<IRebarSingleGeometry>> rebarSingleOut,
            out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            rebarSingleOut = new List<List<IRebarSingleGeometry>>();
            rebarSingleOutRelativePositions = null;

            if (rebarSingle == null)
                return;
            if (rebarSingle.GetRebarVisual() == null)
                return;

            var rebarVisual = rebarSingle.GetRebarVisual();
            var rebarSingleGeometriesOne = new List<IRebarSingleGeometry>();
            // The inner list is added before the polyline checks, so a null approximation still
            // yields one empty inner list.
            rebarSingleOut.Add(rebarSingleGeometriesOne);


            var rebarPolyLineParent = rebarVisual.RebarPolyLine;

            IPolyLine3D polyLineResult = rebarPolyLineParent.CreateApproximatedCurveStiked(stepAngleDeg);

            if (polyLineResult == null)
                return;

            // Hooks are attached only to a non-empty polyline; the begin and end hooks are
            // approximated independently, and either may stay null.
            if (addHooks)
            {
                if (polyLineResult.Count > 0)
                {
                    IRebarHookBase rebarBeginingHooks = null;
                    IRebarHookBase rebarEndHooks = null;

                    if (rebarSingle.GetRebarVisual().RebarHookBegining != null)
                    {
                        rebarBeginingHooks = rebarSingle.GetRebarVisual().RebarHookBegining.CreateApproximatedHook();
                    }
                    if (rebarSingle.GetRebarVisual().RebarHookEnd != null)
                    {
                        rebarEndHooks = rebarSingle.GetRebarVisual().RebarHookEnd.CreateApproximatedHook();
                    }

                    // Because this call sits inside the addHooks branch, bends are applied on this
                    // route only when hooks are requested too.
                    polyLineResult = polyLineResult.CreateRebarWithHook(addHooks, rebarBeginingHooks, rebarEndHooks, addBend, radiusBendAll, arcStepAngleBendDeg);
                }
            }

            rebarSingleGeometriesOne.Add(CreateDefaultRebarSingleGeometry(null, polyLineResult));
        }

        /// <summary>
        /// Approximates the rebar shape and its parent element, splits both into segments by the
        /// existing pattern parts, and projects each segment onto the parent. It returns one inner
        /// geometry list and one inner relative-position list per segment.
        /// </summary>
        private static void ConvertRebarSingleToRebarSingleGeometryIntenalSource(IRebarSingle rebarSingle,
            double stepAngleDeg,
            IList<IRebarPatternBase> existingPartsPattern,
            bool addHooks,
            bool addBend,
            double radiusBendAll,
            double arcStepAngleBendDeg,
            out List<List<IRebarSingleGeometry>> rebarSingleOut,
            out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            rebarSingleOut = new List<List<IRebarSingleGeometry>>();
            // Relative positions stay null on any early return and are created only once valid
            // segments exist.
            rebarSingleOutRelativePositions = null;

            if (rebarSingle == null)
                return;
            if (rebarSingle.GetRebarVisual() == null)
                return;

            var rebarVisual = rebarSingle.GetRebarVisual();

            var rebarPolyLine = rebarVisual.RebarPolyLine;

            List<IRebarPoint3D> rebarShapePointsMerged = null;
            List<double> rebarShapePointsMergedDistancesAlongPath = null;
            // The approximation returns the shape points together with their distances along the
            // rebar path, as two parallel lists.
            rebarPolyLine.CreateApproximatedCurveStiked(stepAngleDeg, out rebarShapePointsMerged, out rebarShapePointsMergedDistancesAlongPath);

            // The rebar's stored points are replaced here, before any later check, so the change
            // persists even when the method returns early.
            rebarSingle.SetRebarPoint3DList(rebarShapePointsMerged, rebarShapePointsMergedDistancesAlongPath);


            IRebarParentElementBase rebarParentElement = rebarSingle.GetParentElement();
            // Without a parent element, its point lists stay null and the length stays 0; the
            // projection step also returns an empty result for a null parent.
            double rebarParentElementLength = 0;
            if (rebarParentElement != null)
            {
                rebarParentElementLength = rebarParentElement.Length;
            }

            List<IRebarPoint3D> rebarParentElementPointsMerged = null;
            List<double> rebarParentElementPointsMergedDistancesAlongPath = null;
            if (rebarParentElement != null)
            {
                rebarParentElement.CreateApproximatedCurveStiked(stepAngleDeg, out rebarParentElementPointsMerged, out rebarParentElementPointsMergedDistancesAlongPath);
            }

            List<IRebarPoint3D> rebarShapePointsMergedLocal = null;
            List<IRebarPoint3D> rebarParentElementPointsMergedLocal = null;
            List<double> rebarParentElementPointsMergedDistancesAlongPathLocal = null;
            // From here on, only the outputs of this call are used, not the merged lists built
            // above.
            GetLocalValueForPointsAndDistance(rebarShapePointsMerged,
                rebarParentElementPointsMerged,
                rebarParentElementPointsMergedDistancesAlongPath,
                out rebarShapePointsMergedLocal,
                out rebarParentElementPointsMergedLocal,
                out rebarParentElementPointsMergedDistancesAlongPathLocal);

            //cutting to pieces by the existing parts of the pattern
            List<List<IRebarPoint3D>> rebarShapePointsSegments = null;
            List<List<IRebarPoint3D>> rebarParentElementPointsSegments = null;
            List<List<double>> rebarParentElementDistancesSegments = null;
            // The three outputs are indexed by segment; shape segments may be null when there are
            // no shape points.
            SplitRebarPointsToSegments(rebarShapePointsMergedLocal,
                rebarParentElementPointsMergedLocal,
                rebarParentElementPointsMergedDistancesAlongPathLocal,
                existingPartsPattern,
                rebarParentElementLength,
                out rebarShapePointsSegments,
                out rebarParentElementPointsSegments,
                out rebarParentElementDistancesSegments);

            // With no segments, the method returns with an empty geometry list and null relative
            // positions.
            if (rebarParentElementPointsSegments == null || rebarParentElementPointsSegments.Count <= 0)
                return;
            if (rebarParentElementDistancesSegments == null || rebarParentElementDistancesSegments.Count <= 0)
                return;
            // Point segments and distance segments must pair one-for-one, otherwise an exception
            // is thrown.
            if (rebarParentElementPointsSegments.Count != rebarParentElementDistancesSegments.Count)
                throw new Exception();

            rebarSingleOutRelativePositions = new List<List<PolyLine3DRelativePositions>>();

            // Each segment appends exactly one inner list to each output, even when empty, which
            // keeps the two outer lists aligned by segment index.
            for (int iSegment = 0; iSegment < rebarParentElementPointsSegments.Count; iSegment++)
            {
                List<IRebarPoint3D> rebarShapePointsOneSegment = null;
                var rebarParentElementPointsOneSegment = rebarParentElementPointsSegments[iSegment];
                var rebarParentElementDistancesOneSegment = rebarParentElementDistancesSegments[iSegment];
                if (rebarShapePointsSegments != null)
                {
                    rebarShapePointsOneSegment = rebarShapePointsSegments[iSegment];
                }

                List<List<RebarPoint3DProjected>> rebarParentElementPointsProjected = null;
                // The rebar's translation in the local system is applied to every projected point
                // of the segment.
                ProjectRebarShapeToRebarParentElement(rebarShapePointsOneSegment,
                    rebarParentElementPointsOneSegment,
                    rebarParentElementDistancesOneSegment,
                    rebarParentElement,
                    rebarSingle.GetTranslationInLCSys(),
                    out rebarParentElementPointsProjected);

                var rebarSingleGeometriesOne = new List<IRebarSingleGeometry>();
                var rebarSingleRelativePositionsOne = new List<PolyLine3DRelativePositions>();
                // Each projected group, or sector, becomes one polyline.
                for (int iSector = 0; iSector < rebarParentElementPointsProjected.Count; iSector++)
                {
                    var projectedPoints = rebarParentElementPointsProjected[iSector];
                    if (projectedPoints != null)
                    {
                        IPolyLine3D rebarPolyLine3D = null;
                        PolyLine3DRelativePositions rebarPolyLine3DRelative = null;
                        CreatePolyLine3DWithRelativePositions(projectedPoints, out rebarPolyLine3D, out rebarPolyLine3DRelative);
                        // Every relative-positions object gets its own parent-element reference
                        // built from the same parent element.
                        rebarPolyLine3DRelative.ParentElementReference = CreateParentElementReference(rebarParentElement);

                        IPolyLine3D rebarPolyLineNew = rebarPolyLine3D;
                        if (rebarPolyLine3D != null)
                        {
                            if (rebarPolyLine3D.Count > 0)
                            {
                                // Relative positions are added only for non-empty polylines, so
                                // within a segment the geometry and relative-position lists grow
                                // one-for-one.
                                rebarSingleRelativePositionsOne.Add(rebarPolyLine3DRelative);

                                IRebarHookBase rebarBeginingHooks = null;
                                IRebarHookBase rebarEndHooks = null;

                                if (addHooks)
                                {
                                    // The begin hook goes only on the first sector and the end
                                    // hook only on the last; with a single sector, both hooks land
                                    // on it.
                                    if (iSector == 0)
                                    {
                                        if (rebarSingle.GetRebarVisual().RebarHookBegining != null)
                                        {
                                            rebarBeginingHooks = rebarSingle.GetRebarVisual().RebarHookBegining.CreateApproximatedHook();
                                            // Each hook is moved by the origin of the local
                                            // coordinate system of the first or last projected
                                            // point, placing it at the polyline end.
                                            rebarBeginingHooks.Move(new Vector3D(projectedPoints[0].LCSys.Origin));
                                        }
                                    }
                                    if (iSector == rebarParentElementPointsProjected.Count - 1 && rebarSingle.GetRebarVisual().RebarHookEnd != null)
                                    {
                                        rebarEndHooks = rebarSingle.GetRebarVisual().RebarHookEnd.CreateApproximatedHook();
                                        rebarEndHooks.Move(new Vector3D(projectedPoints[projectedPoints.Count - 1].LCSys.Origin));
                                    }
                                }

                                // Unlike the external route, this call runs even when addHooks is
                                // false, so bends can be applied without hooks; the hook arguments
                                // are then null.
                                rebarPolyLineNew = rebarPolyLineNew.CreateRebarWithHook(addHooks, rebarBeginingHooks, rebarEndHooks, addBend, radiusBendAll, arcStepAngleBendDeg);
                                rebarSingleGeometriesOne.Add(CreateDefaultRebarSingleGeometry(null, rebarPolyLineNew));
                            }
                        }
                    }
                }

                rebarSingleOut.Add(rebarSingleGeometriesOne);
                rebarSingleOutRelativePositions.Add(rebarSingleRelativePositionsOne);
            }
        }
    }
}
