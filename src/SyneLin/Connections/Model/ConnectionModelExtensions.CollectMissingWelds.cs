/*
 * Proposes missing welds between two plates and appends them as MissingWeldInfo records to
 * weldInfos, skipping plate pairs or edges that an added weld or an earlier record already covers.
 * Parallel plates are judged by the distance between their mid-planes: plates whose faces touch
 * get edge-to-edge fillet records where their outline edges overlap, and plates that sit closer
 * than touching get edge-to-surface records where their 2D regions overlap, unless a fastener grid
 * already joins them. Non-parallel plates get records for edges of the self plate that run
 * parallel to the parent plate within the distance tolerance. One ClipperController is reused and
 * cleared before each clipping run, and none of the ref arguments is reassigned; weldInfos and
 * missingWeldChildPlates are only appended to.
 */
namespace SyneLin.Connections.Model
{
    using SyneLin.Connections.Data;
    using CI.Geometry3D;
    using PrideZa.ConDesignProposer.Applied;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PrideZa.ConDesignProposer.Utils;
    using CI.Geometry2D;
    using System.Windows.Media.Media3D;
    using Point3D = System.Windows.Media.Media3D.Point3D;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;
    using ClipperLib;
    using CI;

    public static partial class ConnectionModelExtensions
    {
        /// <summary>
        /// weldInfos and missingWeldChildPlates are used without null checks, while a null
        /// addedWelds or addedHoles is read as empty; alphaTolerance is used only for non-parallel
        /// plates, and weldBaseBeam lifts the restrictions placed on column or continuous beams.
        /// </summary>
        private static void CollectMissingWelds(IPlate selfWeldPlate, IPlate parentPlate, ClipperController clipper, ref IList<MissingWeldInfo> weldInfos, ref ICollection<IWeld> addedWelds, ref ICollection<IFastenerGrid> addedHoles, ref IList<(ICompoundConnectionPart ccp, IPlate childPlate)> missingWeldChildPlates, double distanceTolerance, double alphaTolerance, bool weldBaseBeam)
        {
            // The predicates used below (IsValidPlateWeld, MatchesPlatePair, HasPlateConnectorPart
            // and others) are methods of this context, so both plates and the tolerance must be
            // set before any filtering runs.
            var context = new PlateJoinContext();
            context.FirstPlate = selfWeldPlate;
            context.SecondPlate = parentPlate;
            context.Tolerance = distanceTolerance;

            // Uses its own fixed angular tolerance, independent of alphaTolerance.
            if (PlateExtensions.AreParallel(selfWeldPlate, parentPlate, 1.7453292519057202e-05))
            {
                var existingWelds = addedWelds?.Where(context.IsValidPlateWeld);
                var existingWeldInfos = weldInfos.Where(context.MatchesPlatePair);
                // The whole parallel branch adds nothing if the pair already has a valid added
                // weld or a matching record.
                if (existingWelds?.Any() != true)
                {
                    if (!existingWeldInfos.Any())
                    {
                        Point3D parentPoint = parentPlate.Plane.PointOnPlane;
                        // Distance between the two mid-planes, measured from a point on the parent
                        // plane.
                        double distance = Math.Abs(selfWeldPlate.Plane.GetPointDistance(ref parentPoint));
                        // Faces touch when the mid-planes are half of each thickness apart;
                        // thicknesses 10 and 20 give a touch distance of 15.
                        double touchDistance = selfWeldPlate.Thickness * 0.5 + parentPlate.Thickness * 0.5;
                        // Only a near-exact touch, within 1e-10, takes the edge-to-edge path; a
                        // larger gap adds nothing.
                        if (distance.IsEqual(touchDistance, 1e-10))
                        {
                            var segmentGroup = new SegmentGroup();
                            // The parent outline is taken into the self plate's 2D frame and back
                            // to global coordinates, which projects it onto the self plane so its
                            // edges can be compared with the self edges.
                            IRegion3D parentRegion = new Region3D(parentPlate.Region.ToRegion2D(selfWeldPlate.LCS));
                            GeomOperation.TransformToGCS(selfWeldPlate.LCS, parentRegion);
                            var selfSegments = selfWeldPlate.Region.Segments().Where(DelegateCache.Callbacks.FilterOwnSegment);
                            segmentGroup.Segments = parentRegion.Segments().Where(DelegateCache.Callbacks.FilterProjectedSegment);

                            // Each filtered self segment is paired with each segment that
                            // segmentGroup returns for it.
                            foreach (var (selfSegment, parentSegment) in selfSegments.SelectMany(segmentGroup.GetSegments, DelegateCache.Callbacks.CreateSegmentPair))
                            {
                                // RangeStart is passed by ref to all four point tests below, so
                                // any value one call writes is what the next call receives.
                                var sequence = new PointSequence();
                                sequence.Points = new List<IPoint3D>();
                                sequence.RangeStart = 0d;
                                sequence.RangeEnd = 0.0001;
                                // Collects every endpoint of either segment that lies on the
                                // other; for collinear edges self 0–100 and parent 40–160, only
                                // the parent start (40) and the self end (100) are collected.
                                if (GeomOperation.IsPointOnSegment(selfSegment, parentSegment.StartPoint, ref sequence.RangeStart, sequence.RangeEnd, 0.0001, false))
                                {
                                    sequence.Points.Add(parentSegment.StartPoint);
                                }
                                if (GeomOperation.IsPointOnSegment(selfSegment, parentSegment.EndPoint, ref sequence.RangeStart, sequence.RangeEnd, 0.0001, false))
                                {
                                    sequence.Points.Add(parentSegment.EndPoint);
                                }
                                if (GeomOperation.IsPointOnSegment(parentSegment, selfSegment.StartPoint, ref sequence.RangeStart, sequence.RangeEnd, 0.0001, false))
                                {
                                    sequence.Points.Add(selfSegment.StartPoint);
                                }
                                if (GeomOperation.IsPointOnSegment(parentSegment, selfSegment.EndPoint, ref sequence.RangeStart, sequence.RangeEnd, 0.0001, false))
                                {
                                    sequence.Points.Add(selfSegment.EndPoint);
                                }

                                var segmentLinesPoints = new List<IPoint3D>();
                                // With fewer than two collected points the segments share no span,
                                // and nothing is recorded for this pair.
                                if (sequence.Points.Count > 1)
                                {
                                    var pointPairs = Enumerable.Range(0, sequence.Points.Count - 1)
                                        .Select(sequence.CreatePointByIndex)
                                        .SelectMany(sequence.GetPointsAfter, DelegateCache.Callbacks.CreatePointPair);
                                    foreach (var group in pointPairs)
                                    {
                                        // Pairs of coincident points, closer than 1e-06, mark no
                                        // length and are dropped.
                                        if (!group.Item1.DistanceTo(group.Item2).IsZero(1e-06))
                                        {
                                            var isNew = true;
                                            // A pair is kept only if its first point matches no
                                            // point stored so far, both starts and ends.
                                            foreach (var point in segmentLinesPoints)
                                            {
                                                if (point.IsEqual(group.Item1, 1e-05))
                                                {
                                                    isNew = false;
                                                }
                                            }
                                            if (isNew)
                                            {
                                                segmentLinesPoints.Add(group.Item1);
                                                segmentLinesPoints.Add(group.Item2);
                                            }
                                        }
                                    }
                                }

                                // Only a single surviving pair, i.e. exactly one overlap span,
                                // produces a record.
                                if (segmentLinesPoints.Count == 2)
                                {
                                    var check = new SegmentPairCheck();
                                    check.PointRange = sequence;
                                    check.StartPoint = segmentLinesPoints[0];
                                    check.EndPoint = segmentLinesPoints[1];
                                    // Looks up the real self segment and the projected parent
                                    // segment whose ends lie near the overlap span.
                                    check.FirstSegment = selfWeldPlate.Region.Segments().FirstOrDefault(check.IsNearEndpoints);
                                    check.SecondSegment = segmentGroup.Segments.FirstOrDefault(check.IsNearEndpointsAlt);
                                    if (check.FirstSegment != null && check.SecondSegment != null)
                                    {
                                        // The projected segment is replaced by the collinear
                                        // segment of the parent's own outline, so the order below
                                        // refers to the parent's real edge.
                                        var line = StraightLine.CreateStraightLineFromPoints(check.SecondSegment.StartPoint, check.SecondSegment.EndPoint);
                                        double linePosition = 0d;
                                        check.SecondSegment = parentPlate.Region.Outline.Segments.FindSegment(line, ref linePosition, 1e-06);
                                        if (check.SecondSegment != null)
                                        {
                                            IList<ISegment3D> parentEdges = parentPlate.GetWeldSegments(selfWeldPlate, GeneralWeldPlacement.EdgeToEdge);
                                            IList<ISegment3D> selfEdges = selfWeldPlate.GetWeldSegments(parentPlate, GeneralWeldPlacement.EdgeToEdge);
                                            // Orders are 1-based positions of the matched edges in
                                            // the edge-to-edge weld segment lists.
                                            int startOrder = parentEdges.FirstIndexOf(check.MatchesFirstSegment) + 1;
                                            int endOrder = selfEdges.FirstIndexOf(check.MatchesSecondSegment) + 1;

                                            var missingWeldInfo = new MissingWeldInfo();
                                            missingWeldInfo.StartPlate = selfWeldPlate;
                                            missingWeldInfo.EndPlate = parentPlate;
                                            missingWeldInfo.StartPlateOrder = startOrder;
                                            missingWeldInfo.EndPlateOrder = endOrder;
                                            missingWeldInfo.ErrorValue = 0d;
                                            missingWeldInfo.WeldTypeCode = WeldTypeCode.AtoSideAFillet;
                                            weldInfos.Add(missingWeldInfo);
                                        }
                                    }
                                }
                            }
                        }
                        else if (distance.IsLesser(touchDistance, 0.001))
                        {
                            // If an added fastener grid already connects the two plates, the
                            // method ends without welds.
                            bool? hasFastener = addedHoles?.Any(context.HasPlateConnectorPart);
                            if (hasFastener == true)
                            {
                                return;
                            }

                            // Both regions are put into the self plate's frame so the clipper
                            // compares them in one plane.
                            IRegion2D selfRegion = selfWeldPlate.Region.ToRegion2D(selfWeldPlate.LCS);
                            IRegion2D parentRegion = parentPlate.Region.ToRegion2D(selfWeldPlate.LCS);
                            clipper.Clear();
                            clipper.AddRegion(selfRegion, PolyType.ptSubject);
                            clipper.AddRegion(parentRegion, PolyType.ptClip);
                            // Any overlap area yields edge-to-surface records in both directions;
                            // each call takes the plates in one order together with the edge list
                            // computed on the other plate.
                            if (clipper.Intersection().ToArray().Length != 0)
                            {
                                IList<ISegment3D> parentEdges = parentPlate.GetWeldSegments(selfWeldPlate, GeneralWeldPlacement.EdgeToSurface);
                                List<MissingWeldInfo> selfWelds = CreateEdgeToSurfaceWelds(selfWeldPlate, parentPlate, parentEdges, clipper);
                                IList<ISegment3D> selfEdges = selfWeldPlate.GetWeldSegments(parentPlate, GeneralWeldPlacement.EdgeToSurface);
                                List<MissingWeldInfo> parentWelds = CreateEdgeToSurfaceWelds(parentPlate, selfWeldPlate, selfEdges, clipper);
                                weldInfos.AddRange(selfWelds);
                                weldInfos.AddRange(parentWelds);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Non-parallel plates: candidate welds are self-plate edges that lie parallel to
                // the parent plate.
                var beamContext = new ConnectedBeamContext();
                beamContext.PlatePair = context;

                var selfConnectedBeam = selfWeldPlate.Assembly as IConnectedBeam;
                // A plate counts as a base beam only if its assembly is an IConnectedBeam that is
                // a column or continuous.
                bool isSelfWeldPlateIsBaseBeam = selfConnectedBeam != null && (selfConnectedBeam.IsColumn() || selfConnectedBeam.IsContinuous());
                var parentConnectedBeam = parentPlate.Assembly as IConnectedBeam;
                bool isHeaderPlateIsBaseBeam = parentConnectedBeam != null && (parentConnectedBeam.IsColumn() || parentConnectedBeam.IsContinuous());

                // Orders are 1-based and continue from the outline into the openings; an outline
                // of four segments is numbered 1 to 4, and the first opening edge gets 5.
                var indexedSegments = new List<(ISegment3D segment, int order)>();
                int order = 1;
                foreach (var segment in selfWeldPlate.Region.Outline.Segments)
                {
                    indexedSegments.Add((segment, order));
                    order++;
                }

                // Opening edges join the candidates only when base-beam welding is requested or
                // neither plate belongs to a base beam.
                if (weldBaseBeam || (!isSelfWeldPlateIsBaseBeam && !isHeaderPlateIsBaseBeam))
                {
                    foreach (var polyline in selfWeldPlate.Region.Openings)
                    {
                        foreach (var edge in polyline.Segments)
                        {
                            indexedSegments.Add((edge, order));
                            order++;
                        }
                    }
                }

                var candidates = indexedSegments.Where(DelegateCache.Callbacks.FilterIndexedSegment);
                beamContext.IndexedSegments = new List<(ISegment3D segment, int order)>();
                Vector3D dir = parentPlate.Plane.NormalVector;
                foreach (var candidate in candidates)
                {
                    Vector3D d = candidate.segment.GetDir();
                    // An edge whose direction has a dot product with the parent normal near zero,
                    // within alphaTolerance, runs parallel to the parent plane.
                    if (Math.Abs(Vector3D.DotProduct(dir, d)).IsZero(alphaTolerance))
                    {
                        beamContext.IndexedSegments.Add(candidate);
                    }
                }

                if (beamContext.IndexedSegments.Count > 0)
                {
                    var splitContext = new SplitContext();
                    splitContext.MatchContext = beamContext;
                    bool isAlreadyChildPlate = missingWeldChildPlates.Any(context.IsCompoundOnPlates);
                    // A base-beam self plate is skipped unless weldBaseBeam is set, when its pair
                    // was already recorded as a child plate or the parent is also a base beam.
                    if (isSelfWeldPlateIsBaseBeam && (isAlreadyChildPlate || isHeaderPlateIsBaseBeam) && !weldBaseBeam)
                    {
                        return;
                    }

                    // Each interval holds the segment (Item1), its expected index (Item2) and its
                    // offset from the parent (Item3), keeping only those the context predicate
                    // accepts as within tolerance.
                    splitContext.Intervals = Enumerable.Range(0, beamContext.IndexedSegments.Count)
                        .Select(beamContext.GetIndexedSegment)
                        .Select(context.CreateSegmentDistanceEntry)
                        .Where(context.IsWithinTolerance)
                        .Select(DelegateCache.Callbacks.CreateSegmentInterval)
                        .ToList();

                    // The loop index lives on splitContext, which each interval holds as
                    // SegmentMatcher, so predicates on either object see the current position.
                    for (splitContext.Index = 0; splitContext.Index < splitContext.Intervals?.Count; splitContext.Index++)
                    {
                        var interval = new IntervalContext();
                        interval.SegmentMatcher = splitContext;
                        interval.Segment = splitContext.Intervals[splitContext.Index].Item1;
                        double offset = splitContext.Intervals[splitContext.Index].Item3;
                        interval.ExpectedIndex = splitContext.Intervals[splitContext.Index].Item2;

                        var existingWelds = addedWelds?.Where(interval.HasWeldSegmentMatch);
                        var existingWeldInfos = weldInfos.Where(interval.MatchesMissingWeld);
                        // An interval already covered by an added weld or a record is skipped, so
                        // repeated calls do not duplicate records.
                        if (existingWelds?.Any() == true || existingWeldInfos.Any())
                        {
                            continue;
                        }

                        // A zero offset means the edge lies on the parent plate, so an
                        // edge-to-edge weld is sought at a shared point.
                        if (offset.IsZero(1e-06))
                        {
                            var selfSegments = selfWeldPlate.Region.Segments();
                            var endPoints = selfSegments?.Select(DelegateCache.Callbacks.GetFirstPoint).Concat(selfSegments?.Select(DelegateCache.Callbacks.GetSecondPoint)).Distinct();
                            foreach (var endPoint in endPoints)
                            {
                                var pointContext = new PointContext();
                                pointContext.Endpoint = endPoint;
                                // Only endpoints that GetPointPosition places on or in the parent
                                // outline, any result other than Undefined or NoIntersection, are
                                // tried.
                                IntersectionResults position = GeomOperation.GetPointPosition(parentPlate.Region.Outline, pointContext.Endpoint, 0.001, 0.0001, false);
                                if (position != IntersectionResults.Undefined && position != IntersectionResults.NoIntersection)
                                {
                                    var projection = new ProjectionContext();
                                    // Find returns the default tuple when no candidate edge ends
                                    // at this point, which the next check catches.
                                    projection.IndexedSegment = beamContext.IndexedSegments.Find(pointContext.HasEndpointAt);
                                    if (!projection.IndexedSegment.Equals(default((ISegment3D, int))))
                                    {
                                        var cross = new CrossContext();
                                        int startOrder = parentPlate.GetWeldSegments(selfWeldPlate, GeneralWeldPlacement.EdgeToEdge).FirstIndexOf(projection.MatchesItemSegment) + 1;
                                        var line = StraightLine.CreateStraightLineFromPoints(projection.IndexedSegment.Item1.StartPoint, projection.IndexedSegment.Item1.EndPoint);
                                        double linePosition = 0d;
                                        // The parent outline segment collinear with the self edge
                                        // becomes the target; without one, this endpoint gives no
                                        // weld.
                                        cross.TargetSegment = parentPlate.Region.Outline.Segments.FindSegment(line, ref linePosition, 1e-06);
                                        if (cross.TargetSegment != null)
                                        {
                                            double pointPosition = 0d;
                                            // The first endpoint that lies on the target segment
                                            // produces the record, and break stops the search for
                                            // this interval.
                                            if (GeomOperation.IsPointOnSegment(cross.TargetSegment, pointContext.Endpoint, ref pointPosition, 0.0001, 0.0001, false))
                                            {
                                                IList<ISegment3D> selfEdges = selfWeldPlate.GetWeldSegments(parentPlate, GeneralWeldPlacement.EdgeToEdge);
                                                int endOrder = selfEdges.FirstIndexOf(cross.MatchesSegment) + 1;

                                                var missingWeldInfo = new MissingWeldInfo();
                                                missingWeldInfo.StartPlate = selfWeldPlate;
                                                missingWeldInfo.EndPlate = parentPlate;
                                                missingWeldInfo.StartPlateOrder = startOrder;
                                                missingWeldInfo.EndPlateOrder = endOrder;
                                                missingWeldInfo.ErrorValue = 0d;
                                                missingWeldInfo.WeldTypeCode = WeldTypeCode.AtoSideAFillet;
                                                weldInfos.Add(missingWeldInfo);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A non-zero offset means the edge stands against the parent surface;
                            // its polyline is clipped against the parent region in the parent's
                            // frame.
                            IRegion2D parentRegion = parentPlate.Region.ToRegion2D(parentPlate.LCS);
                            IPolyLine2D segmentLine = new PolyLine3D(new ISegment3D[] { interval.Segment }).ToPolyLine2D(parentPlate.LCS);
                            clipper.Clear();
                            clipper.AddRegion(parentRegion, PolyType.ptClip);
                            clipper.AddPolyLine(segmentLine, PolyType.ptSubject);
                            // If this edge misses the parent region, return ends the whole method,
                            // so later intervals are not examined.
                            if (clipper.Intersection().ToArray().Length == 0)
                            {
                                return;
                            }

                            int startOrder = 0;
                            // For a base-beam self plate without weldBaseBeam, the pair is
                            // recorded as a child plate and startOrder stays 0; that list also
                            // feeds the child-plate check on later calls.
                            if (isSelfWeldPlateIsBaseBeam && !weldBaseBeam)
                            {
                                missingWeldChildPlates.Add((selfWeldPlate.Assembly, parentPlate));
                            }
                            else
                            {
                                IList<ISegment3D> parentEdges = parentPlate.GetWeldSegments(selfWeldPlate, GeneralWeldPlacement.EdgeToSurface);
                                // Otherwise startOrder is the 1-based position of the current edge
                                // among the parent's edge-to-surface weld segments.
                                startOrder = parentEdges.FirstIndexOf(splitContext.MatchesSegmentAtIndex) + 1;
                            }

                            var missingWeldInfo = new MissingWeldInfo();
                            missingWeldInfo.StartPlate = selfWeldPlate;
                            missingWeldInfo.EndPlate = parentPlate;
                            missingWeldInfo.StartPlateOrder = startOrder;
                            missingWeldInfo.EndPlateOrder = 0;
                            // Half the self thickness rounded to three decimals with Math.Round's
                            // default round-half-to-even: 0.025 gives 12.5, then 12, then 0.012;
                            // 0.02 gives 10, then 0.01.
                            missingWeldInfo.ErrorValue = Math.Round(selfWeldPlate.Thickness * 1000d * 0.5) / 1000d;
                            missingWeldInfo.WeldTypeCode = WeldTypeCode.BtoSideAFillet;
                            missingWeldInfo.IsBaseBeam = isSelfWeldPlateIsBaseBeam;
                            weldInfos.Add(missingWeldInfo);
                        }
                    }
                }
            }
        }
    }
}
