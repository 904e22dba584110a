/*
 * Builds, for one rebar or one set of stirrup locations, lists of local coordinate systems (LCSys)
 * placed along a parent element, one entry per relative distance (0 at the start, 1 at the end).
 * The results are grouped into segments, as lists of lists. The two entry points that take
 * IRebarParentElementBase pass 3D-point parents on to the Point3D methods, which give every
 * location the same frame, sampled once at distance 0. For any other parent they sample a frame at
 * each distance and open a new segment whenever one distance yields more than one frame. Distances
 * above 1 reuse the frame at the element end, with its origin pushed forward along the end frame's
 * X axis from the last point inside the element.
 */
using System;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;

namespace StructuralModelTools
{
    /// <summary>
    /// Operation with 3D reinfocement (e.g. rebar, stirrups)
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Gets LCSys for single rebar on parent curve (rebar parent element point 3D)
        /// </summary>
        /// <param name="rebarShapePointMerged">Optional rebar shape points</param>
        /// <param name="rebarParentElementPointsMerged">Optional points from parent elements</param>
        /// <param name="rebarParentElementPointsRelativeDistances"></param>
        /// <param name="rebarParentElement"></param>
        /// <param name="rebarParentElementLength"></param>
        /// <param name="rebarParentElementLCSysPerSegments"></param>
        /// <param name="rebarParentElementRelativeDistancesAlongPathPerSegments"></param>
        /// <param name="rebarShapePointMergedPerSegments"></param>
        /// <param name="rebarParentElementPointsPerSegments"></param>
        public static void GetLCSysPoint3DRebarSingle(List<IRebarPoint3D> rebarShapePointMerged,
            List<IRebarPoint3D> rebarParentElementPointsMerged, List<double> rebarParentElementPointsRelativeDistances,
            IRebarParentElementPoint3D rebarParentElement, double rebarParentElementLength,
            out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
            out List<List<double>> rebarParentElementRelativeDistancesAlongPathPerSegments,
            out List<List<IRebarPoint3D>> rebarShapePointMergedPerSegments,
            out List<List<IRebarPoint3D>> rebarParentElementPointsPerSegments)
        {
            // The outputs are created before any check, so every early return hands back empty,
            // non-null outer lists rather than nulls.
            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarParentElementRelativeDistancesAlongPathPerSegments = new List<List<double>>();
            rebarShapePointMergedPerSegments = new List<List<IRebarPoint3D>>();
            rebarParentElementPointsPerSegments = new List<List<IRebarPoint3D>>();

            if (rebarParentElement == null)
            {
                return;
            }

            if (rebarParentElementPointsMerged == null || rebarParentElementPointsMerged.Count <= 0)
            {
                return;
            }

            if (rebarParentElementPointsRelativeDistances == null ||
                rebarParentElementPointsRelativeDistances.Count <= 0)
            {
                return;
            }

            // The count checks come after the empty checks. An empty or null distance list
            // therefore returns empty results, even when the point lists hold items, instead of
            // throwing.
            if (rebarParentElementPointsMerged.Count != rebarParentElementPointsRelativeDistances.Count)
            {
                throw new ArgumentException();
            }

            // Shape points are optional. When they are supplied they must pair index for index
            // with the parent points; when they are null the shape-point segment stays empty.
            if (rebarShapePointMerged != null)
            {
                if (rebarParentElementPointsMerged.Count != rebarShapePointMerged.Count)
                {
                    throw new ArgumentException();
                }
            }


            /*
             * LCSys for nodes in rebarParentElement...
             */

            double rebarParentElementPointsRelativeDistancesToRebarShapePoint = 0d;

            // The frame is sampled once, at relative distance 0, and only its first entry is used.
            // Every point therefore gets the same frame object whatever its distance: for
            // distances 0.2, 0.6 and 1.0, all three entries reference the frame taken at 0.
            var rebarParentElementLCSysAtPoint = GetLCSysRebarParentElement(rebarParentElement,
                rebarParentElementPointsRelativeDistancesToRebarShapePoint);

            List<LCSysAtPath> rebarParentElementLCSys = new List<LCSysAtPath>();
            List<double> rebarParentElementRelativeDistancesAlongPath = new List<double>();
            List<IRebarPoint3D> rebarShapePointMergedPerSegment = new List<IRebarPoint3D>();
            List<IRebarPoint3D> rebarParentElementPointsPerSegment = new List<IRebarPoint3D>();

            // Each index i adds the shared frame, distances[i], shapePoints[i] when present and
            // parentPoints[i]. The points are added as the same references, without Clone, unlike
            // the non-3D path below.
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {
                rebarParentElementLCSys.Add(rebarParentElementLCSysAtPoint[0]);
                rebarParentElementRelativeDistancesAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                if (rebarShapePointMerged != null)
                {
                    rebarShapePointMergedPerSegment.Add(rebarShapePointMerged[i]);
                }

                rebarParentElementPointsPerSegment.Add(rebarParentElementPointsMerged[i]);
            }

            // Only one segment is produced, so each of the four outer lists ends up with exactly
            // one inner list of equal length.
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSys);
            rebarParentElementRelativeDistancesAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPath);
            rebarShapePointMergedPerSegments.Add(rebarShapePointMergedPerSegment);
            rebarParentElementPointsPerSegments.Add(rebarParentElementPointsPerSegment);
        }

        

        /// <summary>
        /// Gets LCSys for single rebar on parent element points from Stage2...
        /// </summary>
        /// <param name="rebarShapePointMerged">Optional rebar shape points</param>
        /// <param name="rebarParentElementPointsMerged">Optional points from parent elements</param>
        /// <param name="rebarParentElementPointsRelativeDistances"></param>
        /// <param name="rebarParentElement"></param>
        /// <param name="rebarParentElementLength"></param>
        /// <param name="rebarParentElementLCSysPerSegments"></param>
        /// <param name="rebarParentElementRelativeDistancesAlongPathPerSegments"></param>
        /// <param name="rebarShapePointMergedPerSegments"></param>
        /// <param name="rebarParentElementPointsPerSegments"></param>
        public static void GetLCSysRebarSingle(List<IRebarPoint3D> rebarShapePointMerged,
            List<IRebarPoint3D> rebarParentElementPointsMerged, List<double> rebarParentElementPointsRelativeDistances,
            IRebarParentElementBase rebarParentElement, double rebarParentElementLength,
            out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
            out List<List<double>> rebarParentElementRelativeDistancesAlongPathPerSegments,
            out List<List<IRebarPoint3D>> rebarShapePointMergedPerSegments,
            out List<List<IRebarPoint3D>> rebarParentElementPointsPerSegments)
        {
            // A null parent fails this pattern match, so it reaches the non-3D path and returns
            // empty results at the null check there. Only 3D-point parents are sent to the Point3D
            // variant.
            if (rebarParentElement is IRebarParentElementPoint3D rebarParentElementPoint3D)
            {
                StructuralModelTools.Reinforcement3DOperations.GetLCSysPoint3DRebarSingle(rebarShapePointMerged,
                    rebarParentElementPointsMerged, rebarParentElementPointsRelativeDistances,
                    rebarParentElementPoint3D, rebarParentElementLength, out rebarParentElementLCSysPerSegments,
                    out rebarParentElementRelativeDistancesAlongPathPerSegments,
                    out rebarShapePointMergedPerSegments, out rebarParentElementPointsPerSegments);
                return;
            }

            /*
             * 2D...
             */

            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarParentElementRelativeDistancesAlongPathPerSegments = new List<List<double>>();
            rebarShapePointMergedPerSegments = new List<List<IRebarPoint3D>>();
            rebarParentElementPointsPerSegments = new List<List<IRebarPoint3D>>();

            if (rebarParentElement == null)
            {
                return;
            }

            if (rebarParentElementPointsMerged == null || rebarParentElementPointsMerged.Count <= 0)
            {
                return;
            }

            if (rebarParentElementPointsRelativeDistances == null ||
                rebarParentElementPointsRelativeDistances.Count <= 0)
            {
                return;
            }

            // This uses the same validation order as the Point3D variant: empty or null input
            // returns empty outputs, and a length mismatch throws ArgumentException.
            if (rebarParentElementPointsMerged.Count != rebarParentElementPointsRelativeDistances.Count)
            {
                throw new ArgumentException();
            }

            if (rebarShapePointMerged != null)
            {
                if (rebarParentElementPointsMerged.Count != rebarShapePointMerged.Count)
                {
                    throw new ArgumentException();
                }
            }

            // Each inner list is added to its output before it is filled, so later Adds through
            // these locals land directly in the outputs. Reassigning the locals inside the loop
            // sends all further Adds to a newly opened segment.
            List<LCSysAtPath> rebarParentElementLCSys = new List<LCSysAtPath>();
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSys);

            List<double> rebarParentElementRelativeDistancesAlongPath = new List<double>();
            rebarParentElementRelativeDistancesAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPath);

            List<IRebarPoint3D> rebarShapePointMergedPerSegment = new List<IRebarPoint3D>();
            rebarShapePointMergedPerSegments.Add(rebarShapePointMergedPerSegment);
            List<IRebarPoint3D> rebarParentElementPointsPerSegment = new List<IRebarPoint3D>();
            rebarParentElementPointsPerSegments.Add(rebarParentElementPointsPerSegment);

            double rebarParentElementPointsRelativeDistancesToRebarShapePoint = 0d;

            // lastLCSysAtPath keeps the last frame sampled for a point at or below 1 and serves as
            // the anchor origin for points past the end. lastLocalInteriorIndex is the index of
            // the point just before the first distance above 1; it stays fixed once it becomes
            // non-negative.
            LCSysAtPath lastLCSysAtPath = null;
            int lastLocalInteriorIndex = -1;

            // The four inner lists of the current segment grow in step, one entry per input index,
            // plus a duplicate entry whenever a new segment opens.
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {
                // A distance above 1 lies beyond the end of the parent element, where no frame can
                // be sampled. The end frame is used instead, with its origin extrapolated.
                if (rebarParentElementPointsRelativeDistances[i] > 1d)
                {
                    // This only takes effect while the index is negative. At i = 0 it becomes -1
                    // and is set again at the next distance above 1. From i ≥ 1 on, it stays
                    // fixed, so every later point past the end measures from the same anchor.
                    if (lastLocalInteriorIndex < 0)
                    {
                        lastLocalInteriorIndex = i - 1;
                    }

                    // Sampling at exactly 1 yields the frame at the element end. Its orientation,
                    // and in particular UnityX, is kept for the extrapolated point.
                    rebarParentElementPointsRelativeDistancesToRebarShapePoint = 1d;
                    var interiorLCSysAtPoint = StructuralModelTools.Reinforcement3DOperations.GetLCSysRebarParentElementFirstItem(
                        rebarParentElement, rebarParentElementPointsRelativeDistancesToRebarShapePoint);

                    // This branch runs only when an earlier point at or below 1 has set
                    // lastLCSysAtPath. If the very first point is already past the end, the
                    // origin stays at the element's end.
                    if (lastLocalInteriorIndex >= 0 && lastLCSysAtPath != null)
                    {
                        // ...RebarPoint3D only (as 'unityVector'), IRebarPoint3D  doesn't implement IVector3D
                        RebarPoint3D lastInteriorPoint3D =
                            RebarPoint3D.Cast(interiorLCSysAtPoint.Origin);

                        // "mathematical position" between interiorLCSysAtPoint and lastLCSysAtPath...
                        Vector3D distanceVectorOnRebarAxis =
                            (rebarParentElementLength *
                             (rebarParentElementPointsRelativeDistances[i] -
                              rebarParentElementPointsRelativeDistances[lastLocalInteriorIndex])) *
                            interiorLCSysAtPoint.UnityX;

                        // The offset starts from the origin of the last frame inside the element,
                        // not from the end frame. For example, with length 10 and distances 0.5,
                        // 1.2, 1.5, point 1.2 lies 10 × (1.2 − 0.5) = 7 along UnityX from the
                        // origin at 0.5, and point 1.5 lies 10 × (1.5 − 0.5) = 10 from that same
                        // origin.
                        IPoint3D interiorPoint3D = lastLCSysAtPath.Origin;

                        // U, V and W receive the X, Y and Z sums. The point obtained from the end
                        // frame's origin is overwritten here and written back as the origin below.
                        lastInteriorPoint3D.U =
                            interiorPoint3D.X + distanceVectorOnRebarAxis.X;
                        lastInteriorPoint3D.V =
                            interiorPoint3D.Y + distanceVectorOnRebarAxis.Y;
                        lastInteriorPoint3D.W =
                            interiorPoint3D.Z + distanceVectorOnRebarAxis.Z;

                        // The frame returned by GetLCSysRebarParentElementFirstItem is changed in
                        // place. Only its origin moves; its axes stay those of the element end.
                        interiorLCSysAtPoint.Origin = lastInteriorPoint3D;
                    }

                    // The extrapolated or end frame joins whichever segment is currently open.
                    // Points past the end never open a new segment.
                    rebarParentElementLCSys.Add(interiorLCSysAtPoint);

                    // The distance recorded is the real value above 1, not the 1 used for
                    // sampling, so consumers see the point's true position along the extended
                    // path.
                    rebarParentElementPointsRelativeDistancesToRebarShapePoint =
                        rebarParentElementPointsRelativeDistances[i];
                    rebarParentElementRelativeDistancesAlongPath.Add(rebarParentElementPointsRelativeDistancesToRebarShapePoint);

                    if (rebarShapePointMerged != null)
                    {
                        // The points are cloned, so the segment lists hold their own point objects
                        // rather than the caller's. The cast leaves null if Clone returns
                        // something other than IRebarPoint3D.
                        rebarShapePointMergedPerSegment.Add(
                            rebarShapePointMerged[i].Clone() as IRebarPoint3D);
                    }

                    rebarParentElementPointsPerSegment.Add(
                        rebarParentElementPointsMerged[i].Clone() as IRebarPoint3D);
                }
                else
                {
                    // Distances at or below 1, including 0 and negatives, are sampled directly on
                    // the parent element.
                    rebarParentElementPointsRelativeDistancesToRebarShapePoint =
                        rebarParentElementPointsRelativeDistances[i];
                    // The call returns a list of frames. The first always goes into the current
                    // segment; a second one, if present, starts the next segment.
                    List<LCSysAtPath> thisLCSysAtPath = StructuralModelTools.Reinforcement3DOperations.GetLCSysRebarParentElement(
                        rebarParentElement, rebarParentElementPointsRelativeDistances[i]);

                    rebarParentElementLCSys.Add(thisLCSysAtPath[0]);
                    rebarParentElementRelativeDistancesAlongPath.Add(
                        rebarParentElementPointsRelativeDistances[i]);

                    if (rebarShapePointMerged != null)
                    {
                        rebarShapePointMergedPerSegment.Add(
                            rebarShapePointMerged[i].Clone() as IRebarPoint3D);
                    }

                    rebarParentElementPointsPerSegment.Add(
                        rebarParentElementPointsMerged[i].Clone() as IRebarPoint3D);

                    // A second frame closes the current segment and opens a new one that starts at
                    // the same point. The boundary distance and clones of the same points appear
                    // at the end of one segment and the start of the next. For distances 0, 0.5
                    // and 1, with two frames at 0.5, the segments become [0, 0.5] and [0.5, 1].
                    if (thisLCSysAtPath.Count > 1)
                    {
                        // May be an error in rebarParentElementLCSysPoints/rebarParentElementPointsRelativeDistances...
                        // (since rebarMerged/pointsMerged/...RelativeDistances both have the same count)
                        // because of the index manipulation not started "with the next element",
                        // but with "the same last element" --> add 2nd (next) LCSys then...

                        // ADD NEXT 2nd...
                        rebarParentElementLCSys = new List<LCSysAtPath>();
                        rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSys);

                        rebarParentElementRelativeDistancesAlongPath = new List<double>();
                        rebarParentElementRelativeDistancesAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPath);

                        rebarShapePointMergedPerSegment = new List<IRebarPoint3D>();
                        rebarShapePointMergedPerSegments.Add(rebarShapePointMergedPerSegment);

                        rebarParentElementPointsPerSegment= new List<IRebarPoint3D>();
                        rebarParentElementPointsPerSegments.Add(rebarParentElementPointsPerSegment);

                        // The new segment's first entry pairs the second frame with the distance
                        // just recorded above, so the boundary point keeps the same distance in
                        // both segments.
                        rebarParentElementLCSys.Add(thisLCSysAtPath[1]);
                        rebarParentElementRelativeDistancesAlongPath.Add(rebarParentElementPointsRelativeDistancesToRebarShapePoint);

                        if (rebarShapePointMerged != null)
                        {
                            rebarShapePointMergedPerSegment.Add(
                                rebarShapePointMerged[i].Clone() as IRebarPoint3D);
                        }

                        rebarParentElementPointsPerSegment.Add(
                            rebarParentElementPointsMerged[i].Clone() as IRebarPoint3D);
                    }

                    // The last frame of the list is kept, which for a boundary point is the one
                    // that opened the new segment. Extrapolation past the end then starts from the
                    // latest segment's frame.
                    lastLCSysAtPath = thisLCSysAtPath[thisLCSysAtPath.Count - 1];
                }
            }
        }

        /// <summary>
        /// Gets LCSys for single rebar on generic curve (rebar parent element stirrups)
        /// </summary>
        /// <param name="rebarParentElementPointsRelativeDistances"></param>
        /// <param name="rebarParentElement"></param>
        /// <param name="rebarParentElementLength"></param>
        /// <param name="rebarParentElementLCSysPerSegments"></param>
        /// <param name="rebarStirrupsRelativeLocationAlongPathPerSegments"></param>
        public static void GetLCSysPoint3DRebarStirrup(List<double> rebarParentElementPointsRelativeDistances,
            IRebarParentElementPoint3D rebarParentElement, double rebarParentElementLength,
            out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
            out List<List<double>> rebarStirrupsRelativeLocationAlongPathPerSegments)
        {
            // Stirrups carry only distances and frames, so there are two outputs. They are created
            // first, so early returns yield empty lists.
            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            rebarStirrupsRelativeLocationAlongPathPerSegments = new List<List<double>>();

            if (rebarParentElement == null)
            {
                return;
            }

            // There are no point lists here, so the only checks are for a null parent and a null
            // or empty distance list; nothing throws.
            if (rebarParentElementPointsRelativeDistances == null ||
                rebarParentElementPointsRelativeDistances.Count <= 0)
            {
                return;
            }

            /*
             * LCSys for nodes in rebarParentElement...
             */

            double rebarParentElementPointsRelativeDistancesToRebarShapePoint = 0d;

            // As in the single-rebar Point3D variant, one frame is sampled at distance 0 and its
            // first entry is shared by every stirrup location.
            var rebarParentElementLCSysAtPoint = GetLCSysRebarParentElement(rebarParentElement,
                rebarParentElementPointsRelativeDistancesToRebarShapePoint);

            List<double> rebarParentElementRelativeDistancesAlongPath = new List<double>();
            List<LCSysAtPath> rebarParentElementLCSys = new List<LCSysAtPath>();

            // Each distance is paired with the same frame, keeping the two inner lists the same
            // length.
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {
                rebarParentElementRelativeDistancesAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                rebarParentElementLCSys.Add(rebarParentElementLCSysAtPoint[0]);
            }

            // All stirrup locations fall in one segment, so each outer list holds exactly one
            // inner list.
            rebarStirrupsRelativeLocationAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPath);
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSys);
        }


        /// <summary>
        /// Gets lcs for rebar stirrup from Stage2 
        /// </summary>
        /// <param name="rebarParentElementPointsRelativeDistances"></param>
        /// <param name="rebarParentElement"></param>
        /// <param name="rebarParentElementLength"></param>
        /// <param name="rebarParentElementLCSysPerSegments"></param>
        /// <param name="rebarStirrupsRelativeLocationAlongPathPerSegments"></param>
        public static void GetLCSysRebarStirrup(List<double> rebarParentElementPointsRelativeDistances,
            IRebarParentElementBase rebarParentElement, double rebarParentElementLength,
            out List<List<LCSysAtPath>> rebarParentElementLCSysPerSegments,
            out List<List<double>> rebarStirrupsRelativeLocationAlongPathPerSegments)
        {
            // A null parent fails this test and returns empty results at the null check below.
            if (rebarParentElement is IRebarParentElementPoint3D rebarParentElementPoint3D)
            {
                StructuralModelTools.Reinforcement3DOperations.GetLCSysPoint3DRebarStirrup(rebarParentElementPointsRelativeDistances,
                    rebarParentElementPoint3D, rebarParentElementLength, out rebarParentElementLCSysPerSegments,
                    out rebarStirrupsRelativeLocationAlongPathPerSegments);
                return;
            }

            /*
             * 2D...
             */
            rebarParentElementLCSysPerSegments = new List<List<LCSysAtPath>>();
            // The outputs are created only on this path; the Point3D branch above assigns them
            // through its own out parameters.
            rebarStirrupsRelativeLocationAlongPathPerSegments = new List<List<double>>();

            if (rebarParentElement == null)
            {
                return;
            }

            if (rebarParentElementPointsRelativeDistances == null ||
                rebarParentElementPointsRelativeDistances.Count <= 0)
            {
                return;
            }

            // The inner lists are added to the outputs before filling, so Adds through the locals,
            // and through the replacements assigned on a segment split, land in the outputs.
            List<double> rebarParentElementRelativeDistancesAlongPath = new List<double>();
            rebarStirrupsRelativeLocationAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPath);

            List<LCSysAtPath> rebarParentElementLCSys = new List<LCSysAtPath>();
            rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSys);

            double rebarParentElementPointsRelativeDistancesToRebarShapePoint = 0d;

            // These serve the same roles as in GetLCSysRebarSingle: the last frame sampled inside
            // the element, and the index of the point before the first distance past the end.
            LCSysAtPath lastLCSysAtPath = null;
            int lastLocalInteriorIndex = -1;

            // This mirrors the non-3D single-rebar loop, but records only a distance and a frame
            // per location, with no points to clone.
            for (int i = 0; i < rebarParentElementPointsRelativeDistances.Count; i++)
            {
                // A stirrup beyond the element end takes the end frame, with its origin moved
                // along UnityX from the last interior origin.
                if (rebarParentElementPointsRelativeDistances[i] > 1d)
                {
                    if (lastLocalInteriorIndex < 0)
                    {
                        lastLocalInteriorIndex = i - 1;
                    }

                    rebarParentElementPointsRelativeDistancesToRebarShapePoint = 1d;
                    var interiorLCSysAtPoint = StructuralModelTools.Reinforcement3DOperations.GetLCSysRebarParentElementFirstItem(
                        rebarParentElement, rebarParentElementPointsRelativeDistancesToRebarShapePoint);

                    // If no location at or below 1 came first, nothing was anchored, and the end
                    // frame is kept unchanged.
                    if (lastLocalInteriorIndex >= 0 && lastLCSysAtPath != null)
                    {
                        // ...RebarPoint3D only (as 'unityVector'), IRebarPoint3D  doesn't implement IVector3D
                        RebarPoint3D lastInteriorPoint3D =
                            RebarPoint3D.Cast(interiorLCSysAtPoint.Origin);

                        // "mathematical position" between interiorLCSysAtPoint and lastLCSysAtPath...
                        Vector3D distanceVectorOnRebarAxis =
                            (rebarParentElementLength *
                             (rebarParentElementPointsRelativeDistances[i] -
                              rebarParentElementPointsRelativeDistances[lastLocalInteriorIndex])) *
                            interiorLCSysAtPoint.UnityX;

                        // For length 8 with the interior anchor at 0.75 and a stirrup at 1.25, the
                        // origin becomes the anchor origin plus 8 × (1.25 − 0.75) = 4 along the
                        // end frame's UnityX.
                        IPoint3D interiorPoint3D = lastLCSysAtPath.Origin;

                        lastInteriorPoint3D.U =
                            interiorPoint3D.X + distanceVectorOnRebarAxis.X;
                        lastInteriorPoint3D.V =
                            interiorPoint3D.Y + distanceVectorOnRebarAxis.Y;
                        lastInteriorPoint3D.W =
                            interiorPoint3D.Z + distanceVectorOnRebarAxis.Z;

                        // The end frame object is modified in place, and its axes keep the
                        // orientation at the element end.
                        interiorLCSysAtPoint.Origin = lastInteriorPoint3D;
                    }

                    // idealized lcs node location, take only this location as rebarParentElementPointsRelativeDistances[i]
                    rebarParentElementRelativeDistancesAlongPath.Add(rebarParentElementPointsRelativeDistances[i]);
                    rebarParentElementLCSys.Add(interiorLCSysAtPoint);
                }
                else
                {
                    // Locations at or below 1 are sampled directly, and the call may return more
                    // than one frame for a location.
                    var thisLCSysAtPath = StructuralModelTools.Reinforcement3DOperations.GetLCSysRebarParentElement(
                        rebarParentElement, rebarParentElementPointsRelativeDistances[i]);

                    rebarParentElementRelativeDistancesAlongPath.Add(
                        rebarParentElementPointsRelativeDistances[i]);
                    rebarParentElementLCSys.Add(thisLCSysAtPath[0]);

                    // A second frame splits the output: the current segment ends at this distance,
                    // and a new segment starts with the same distance paired with the second
                    // frame.
                    if (thisLCSysAtPath.Count > 1)
                    {
                        // May be an error in rebarParentElementLCSysPoints/rebarParentElementPointsRelativeDistances...
                        // (since rebarMerged/pointsMerged/...RelativeDistances both have the same count)
                        // because of the index manipulation not started "with the next element",
                        // but with "the same last element" --> add 2nd (next) LCSys then...

                        // ADD NEXT 2nd....
                        rebarParentElementLCSys = new List<LCSysAtPath>();
                        rebarParentElementLCSysPerSegments.Add(rebarParentElementLCSys);

                        rebarParentElementRelativeDistancesAlongPath = new List<double>();
                        rebarStirrupsRelativeLocationAlongPathPerSegments.Add(rebarParentElementRelativeDistancesAlongPath);

                        rebarParentElementRelativeDistancesAlongPath.Add(
                            rebarParentElementPointsRelativeDistances[i]);
                        rebarParentElementLCSys.Add(thisLCSysAtPath[1]);
                    }

                    // The last returned frame becomes the anchor for any later stirrup past the
                    // element end.
                    lastLCSysAtPath = thisLCSysAtPath[thisLCSysAtPath.Count - 1];
                }
            }
        }
    }
}
