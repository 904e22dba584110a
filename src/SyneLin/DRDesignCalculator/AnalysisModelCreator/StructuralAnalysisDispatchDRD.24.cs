/*
 * Builds the finite-element mesh inputs for one 2D detail member in two passes. First it merges
 * all wall regions into one outline and walks that outline to measure its straight runs and its
 * extent along and across the member axis. From these it derives one element size for every wall
 * and meshes the walls. It then registers nodes for supports, partially loaded areas and fixing
 * devices in the shared per-point dictionaries, and meshes the bearing plates with step sizes read
 * from the already meshed walls next to them. Walls must be meshed before plates, because plate
 * sizing reads wall nodes from the results dictionary, and either meshing pass returning null
 * makes the whole method return null.
 */
using AnalysisModel;
using static AnalysisModelCreator.StructuralAnalysisDispatch;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry3D;
using GALVENO.Services.Setup.Concrete.Ec2;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns the mesh input of every wall and bearing plate, keyed by member part, and
        /// through the out parameter the element size given to each wall. With automatic sizing,
        /// idesPerRegion caps the estimated element count, and coefDivMaxSize otherwise divides the
        /// chosen size. shouldRunBracketAnalysis affects the reinforcement-based lower bound and
        /// whether the element-count cap applies. Besides the returned dictionary, the method fills
        /// analysisModel's mesh setup, supportNodes and the per-point and per-fixing-device
        /// dictionaries.
        /// </summary>
        private IDictionary<MemberPart2D, MeshInput2D> BuildAnalysisNodes(double coefDivMaxSize, DRMember2D drMember, out IDictionary<MemberPart2D, double> memberPart2DForceDefinitionLength,
            int idesPerRegion, bool shouldRunBracketAnalysis)
        {
            // Receives, after each meshing pass, the member part that owns the region of the
            // current mesh input through processedRegions.
            MemberPart2D memberPart;
            // Passed by ref to every IsPointOnSegment call below; the method reads only the
            // boolean those calls return.
            double relativePosition = 0d;

            Dictionary<MemberPart2D, MeshInput2D> elementPoints = new Dictionary<MemberPart2D, MeshInput2D>();
            // Receives the support nodes created at bearing plates, which become control points
            // for the plate meshing pass. Nothing is added to it before the walls are meshed.
            List<IPoint3D> memberControlPoints = new List<IPoint3D>();
            // Extra nodes to insert into a member part's mesh, each paired with the point it sits
            // at. Filled for point supports on bearing plates and applied after each meshing pass.
            IDictionary<MemberPart2D, IList<Tuple<Point, Node>>> memberNodes = new Dictionary<MemberPart2D, IList<Tuple<Point, Node>>>();
            memberPart2DForceDefinitionLength = new Dictionary<MemberPart2D, double>();
            IList<IRegion2D> regions = new List<IRegion2D>();
            // The two step lists are parallel to regions, one element size per region in the same
            // order, and nXsteps is what the mesher receives.
            IList<double> nXsteps = new List<double>();
            IList<double> nYsteps = new List<double>();
            // Maps each meshed region back to its member part so mesher output can be keyed by
            // part; cleared and refilled for the plate pass.
            IDictionary<IRegion2D, MemberPart2D> processedRegions = new Dictionary<IRegion2D, MemberPart2D>();
            IDictionary<int, IRegion2D> polyRegions = new Dictionary<int, IRegion2D>();
            Region2DCharacteristics regionesCharaceristics = new Region2DCharacteristics();
            // Gathers every wall's region after CheckRegion has reported region problems into
            // nonConformities. The wall's Id keys polyRegions, so two walls sharing an Id would
            // make Add throw.
            foreach (Wall2D wall in drMember.Items.OfType<Wall2D>())
            {
                wall.CheckRegion(nonConformities);
                regions.Add(wall.Region);
                processedRegions.Add(wall.Region, wall);
                polyRegions.Add(wall.Id, wall.Region);
            }

            IList<double> positionForces = new List<double>();
            IList<double> positionMoments = new List<double>();
            IList<double> tempareas = new List<double>();
            // The merged outline is used only for sizing and for edge matching further down; each
            // wall is still meshed from its own region.
            IRegion2D deskRegion = RegionOperations.Merge(regions, true, null, null);
            // Segments shorter than Tolerance are dropped from the outer outline and from every
            // opening, so the run-length walk and the segment matching below do not see near-zero
            // edges.
            PolyLineOperations.RemoveShortSegments(deskRegion.Outline, Tolerance);
            foreach (IPolyLine2D opening in deskRegion.Openings)
            {
                PolyLineOperations.RemoveShortSegments(opening, Tolerance);
            }
            Characteristics characteristics = regionesCharaceristics.GetCharacteristics(deskRegion);
            // Defaults to the global X direction; replaced by the member axis tangent when a 1D
            // member attribute is found.
            Vector rotateDeskAxis = new Vector(1, 0);
            FrameJointAttribute frameJoint = null;
            Member1DAttribute member1D = null;
            // Only the first wall of the first wall-id group is used to look up the 1D member
            // attribute, so the axis direction comes from a single wall.
            IEnumerable<IGrouping<int, Wall2D>> wallGroups = drMember.Items.OfType<Wall2D>().GroupBy(DelegateCache.PointSelectors.GetWallId);
            if (wallGroups.Any())
            {
                if (wallGroups.First().Any())
                {
                    member1D = drMember.GetMember1DAttribute(wallGroups.First().First().MemberId);
                }
            }
            // A frame-joint attribute, when present, later replaces the shape-based DMin with the
            // joined members' cross-section sizes.
            if (drMember.Type == DRDType.FrameJoint)
            {
                Model2DGroup frameJointGroup = drMember.Groups.FirstOrDefault(DelegateCache.PointSelectors.HasFrameJointAttribute);
                if (frameJointGroup != null)
                {
                    frameJoint = frameJointGroup.GetAttribute<FrameJointAttribute>();
                }
            }
            if (member1D != null)
            {
                Point axisStart = member1D.Axis.StartPoint.ToPoint();
                // Tangent at the middle (parameter 0.5) of the first axis segment, measured from
                // the axis start point.
                rotateDeskAxis = member1D.Axis.Segments[0].GetTangent(ref axisStart, 0.5);
            }

            // Lists of outline points, one list per stretch of nearly straight segments; they are
            // subdivided and then handed to MeshSizeHelper.AdjustElementSize.
            List<List<IdaComPoint2D>> mergingIsegments = new List<List<IdaComPoint2D>>();
            List<IdaComPoint2D> PmergingIsegment = new List<IdaComPoint2D>();
            rotateDeskAxis.Normalize();
            // Vector.Multiply of two WPF vectors is their dot product, so positionForces collects
            // projections across the axis and positionMoments projections along it. Their spreads
            // give the outline's width and length in the axis frame.
            Vector perpendicularAxis = rotateDeskAxis.Perpendicular();
            Point actualPoint = deskRegion.Outline.StartPoint.ToPoint();
            // Length of the current straight run; each run that is closed is pushed into
            // tempareas.
            double actualLocationY = 0;
            Vector startDirection = default(Vector);
            Vector lastDirection = default(Vector);
            bool first = true;
            int pointIndex = 0;
            // Set once a run has grown through a small-angle joint; after that, only further
            // small-angle joints may extend the run.
            bool firstJointBetweenSegments = false;

            // Walks the outer outline and groups consecutive segments into runs. A segment
            // continues the run when it turns less than 6 degrees from the previous one, or less
            // than 30 degrees from the run's start direction while no small-angle joint has
            // occurred. Otherwise it starts a new run.
            foreach (ISegment2D seg in deskRegion.Outline.Segments)
            {
                if (!first)
                {
                    // Vector.AngleBetween returns a signed angle in degrees, so the thresholds
                    // below are degrees and are compared by absolute value.
                    double angleToLast = Vector.AngleBetween(lastDirection, seg.GetTangent(ref actualPoint, 0d));
                    double angleToStart = Vector.AngleBetween(startDirection, seg.GetTangent(ref actualPoint, 0d));
                    // Small turn: the run grows, and the start direction moves to the new segment,
                    // so a gently curving chain can stay one run.
                    if (Math.Abs(angleToLast) < 6)
                    {
                        actualLocationY += seg.GetLength(ref actualPoint);
                        lastDirection = seg.GetTangent(ref actualPoint, 1d);
                        startDirection = lastDirection;
                        AppendPolyLinePoints(PmergingIsegment, seg, deskRegion.Outline, pointIndex);
                        firstJointBetweenSegments = true;
                    }
                    else if (Math.Abs(angleToStart) < 30 && !firstJointBetweenSegments)
                    {
                        actualLocationY += seg.GetLength(ref actualPoint);
                        lastDirection = seg.GetTangent(ref actualPoint, 1d);
                        AppendPolyLinePoints(PmergingIsegment, seg, deskRegion.Outline, pointIndex);
                    }
                    else
                    {
                        // Sharp turn: the finished run length is stored and a new run starts from
                        // this segment. The collected point list is kept only if it has points.
                        tempareas.Add(actualLocationY);
                        actualLocationY = seg.GetLength(ref actualPoint);
                        lastDirection = seg.GetTangent(ref actualPoint, 1d);
                        startDirection = seg.GetTangent(ref actualPoint, 1d);
                        if (PmergingIsegment.Count > 0)
                        {
                            mergingIsegments.Add(PmergingIsegment);
                            PmergingIsegment = new List<IdaComPoint2D>();
                        }
                        firstJointBetweenSegments = false;
                    }
                }
                else
                {
                    // The first segment also records its start point, so the projection lists
                    // cover every outline vertex.
                    positionForces.Add(perpendicularAxis.X * actualPoint.X + perpendicularAxis.Y * actualPoint.Y);
                    positionMoments.Add(Vector.Multiply(new Vector(actualPoint.X, actualPoint.Y), rotateDeskAxis));
                    actualLocationY = seg.GetLength(ref actualPoint);
                    startDirection = seg.GetTangent(ref actualPoint, 1d);
                    lastDirection = seg.GetTangent(ref actualPoint, 1d);
                }

                // Every segment end point is projected onto both axes.
                positionForces.Add(perpendicularAxis.X * seg.EndPoint.X + perpendicularAxis.Y * seg.EndPoint.Y);
                positionMoments.Add(Vector.Multiply(new Vector(seg.EndPoint.X, seg.EndPoint.Y), rotateDeskAxis));
                first = false;
                actualPoint = seg.EndPoint.ToPoint();
                pointIndex++;
            }
            // Stores the last open run, unless it was already added when its run closed.
            if (!mergingIsegments.Contains(PmergingIsegment) && PmergingIsegment.Count > 0)
            {
                mergingIsegments.Add(PmergingIsegment);
            }

            if (mergingIsegments.Count > 0)
            {
                mergingIsegments = SubdividePaths(mergingIsegments);
            }
            // Adds the last run's length unless it is zero to within 1e-9.
            if (!MathHelper.IsZero(actualLocationY, 1e-9))
            {
                tempareas.Add(actualLocationY);
            }

            // A single run is split into two equal halves, so the median logic below has two
            // entries; for example [4] becomes [2, 2].
            if (tempareas.Count == 1)
            {
                tempareas[0] = tempareas[0] / 2d;
                tempareas.Add(tempareas[0]);
            }
            double deskArea = characteristics.Area;
            // dMin1 is the outline's extent across the axis and dMin2 its extent along it. For a 2
            // by 0.5 rectangle aligned with the axis, dMin1 = 0.5 and dMin2 = 2.
            double dMin1 = positionForces.Max() - positionForces.Min();
            double dMin2 = positionMoments.Max() - positionMoments.Min();
            double DMin;
            // For a frame joint, DMin is the smallest bounding-box side over all joined members'
            // cross sections, each taken in the member's own frame.
            if (frameJoint != null)
            {
                DMin = double.MaxValue;
                foreach (FrameJointMemberAttribute jointMember in frameJoint.Members)
                {
                    Matrix transformation = jointMember.Member.Transformation;
                    // System.Windows.Media.Matrix is a struct, so Invert changes only this local
                    // copy and leaves the member's transformation as it is.
                    transformation.Invert();
                    // The outline is deep-copied before its points are transformed, so the
                    // member's cross-section outline is not modified.
                    IPolyLine2D memberOutline = jointMember.Member.CrossSectionRegion.Outline.DeepCopy();
                    memberOutline.StartPoint = transformation.Transform(memberOutline.StartPoint.ToPoint()).ToIdaComPoint();
                    foreach (ISegment2D segment in memberOutline.Segments)
                    {
                        segment.EndPoint = transformation.Transform(segment.EndPoint.ToPoint()).ToIdaComPoint();
                    }
                    Rect memberBounds = memberOutline.GetBounds();
                    DMin = Math.Min(DMin, Math.Min(memberBounds.Width, memberBounds.Height));
                }
            }
            else
            {
                // Compares the region's area with its bounding rectangle in the axis frame. A fill
                // ratio of at least 0.6 counts as compact and takes the smaller extent, for
                // example area 0.9 in a 2 by 0.5 box gives ratio 0.9 and DMin 0.5.
                double area = dMin1 * dMin2;
                if (deskArea / area >= 0.6)
                {
                    DMin = Math.Min(dMin1, dMin2);
                }
                else
                {
                    // For sparse shapes such as L or frame outlines, DMin comes from the
                    // straight-run lengths instead of the bounding box.
                    ThresholdFilter thresholdFilter = new ThresholdFilter();
                    List<double> ordering = tempareas.OrderBy(DelegateCache.PointSelectors.ToDoubleValue).ToList();
                    double minPositionForces = tempareas.Min();
                    // Picks the lower median: Count/2, minus one when that is above zero. For five
                    // lengths the index is 1, the second smallest.
                    int medianIndex = ordering.Count / 2;
                    if (medianIndex > 0)
                    {
                        medianIndex--;
                    }
                    thresholdFilter.Threshold = ordering[medianIndex];
                    // Keeps the run lengths that ThresholdFilter accepts against the lower median
                    // and sorts them ascending.
                    List<double> sublistOrder = tempareas.Where(thresholdFilter.IsWithinThreshold).OrderBy(DelegateCache.PointSelectors.ToDoubleCopy).ToList();
                    if (sublistOrder.Count > 0)
                    {
                        // Drops entries below 10% of the largest kept length, always leaving at
                        // least one.
                        double limit = sublistOrder.Last() * 0.1;
                        while (sublistOrder.Count > 1 && MathHelper.IsLesser(sublistOrder[0], limit, Tolerance))
                        {
                            sublistOrder.RemoveAt(0);
                        }
                        // Then drops entries below the average of the remaining ones, remembering
                        // the last dropped value in previous. previous starts as the first entry
                        // in case nothing is dropped.
                        limit = sublistOrder.Average();
                        double previous = sublistOrder[0];
                        while (sublistOrder.Count > 1 && MathHelper.IsLesser(sublistOrder[0], limit, Tolerance))
                        {
                            previous = sublistOrder[0];
                            sublistOrder.RemoveAt(0);
                        }
                        // Example: [0.2, 0.3, 1.0] keeps everything above 0.1, then with average
                        // 0.5 drops 0.2 and 0.3, leaving 1.0. Since 1.0 is at least 0.05, DMin
                        // becomes previous = 0.3, the largest length below the average.
                        DMin = sublistOrder[0];
                        if (DMin >= limit * 0.1)
                        {
                            DMin = previous;
                        }
                    }
                    else
                    {
                        // When no run length passes the filter, DMin falls back to the shortest
                        // run length.
                        DMin = minPositionForces;
                    }
                }
            }

            // Lower bound for the element size before division by coefDivMaxSize; raised for
            // reinforcement below.
            double dMin = 0.01;
            // Upper bound for the element size: the setup's maximum, or under automatic sizing the
            // smallest wall measure with 0.2 as its floor.
            double avgDist = modelSetup.MaxElementSize;
            if (modelSetup.AutomaticElementSize)
            {
                avgDist = Math.Max(drMember.Items.OfType<Wall2D>().Min(DelegateCache.PointSelectors.GetWallMeasure), 0.2);
                // Outside bracket analysis, the lower bound becomes five times the largest
                // reinforcement value when that is larger; a value of 0.016 gives 0.08.
                if (!shouldRunBracketAnalysis && drMember.Reinforcements.Count > 0)
                {
                    double maxReinf = drMember.Reinforcements.Max(DelegateCache.PointSelectors.GetReinforcementValue);
                    dMin = Math.Max(5d * maxReinf, dMin);
                }
            }
            // Divides DMin among ElementsPerMinDimension elements, then clamps between dMin and
            // avgDist, with avgDist applied last. Example: DMin 0.5 with 4 elements gives 0.125,
            // which stays 0.125 for bounds 0.01 and 0.2.
            double supLen = DMin / modelSetup.ElementsPerMinDimension;
            supLen = Math.Max(supLen, dMin);
            supLen = Math.Min(supLen, avgDist);
            // MeshSizeHelper may further adjust the size using the outline and the merged straight
            // runs.
            supLen = MeshSizeHelper.AdjustElementSize(deskRegion, supLen, mergingIsegments);
            // Refinement factor handed to the mesh setup; stays 1 unless the element-count cap
            // below applies.
            double nElements = 1;
            if (modelSetup.AutomaticElementSize)
            {
                int maxIdes = idesPerRegion;
                // Estimated element count is area over element size squared. Example: area 2 at
                // size 0.05 gives 800. With a cap of 500 the size becomes sqrt(2/500) ≈ 0.063 and
                // nElements ≈ 0.05/0.063 ≈ 0.79.
                int nIdes = (int)(characteristics.Area / (supLen * supLen));
                double supLenN = supLen;
                // The cap applies only in bracket analysis or when coefDivMaxSize equals 1;
                // otherwise the size is divided by coefDivMaxSize and nElements stays 1.
                if (nIdes > maxIdes && (shouldRunBracketAnalysis || MathHelper.IsEqual(coefDivMaxSize, 1d, 1e-10)))
                {
                    supLen = Math.Sqrt(characteristics.Area / maxIdes);
                    nElements = supLenN / supLen;
                }
                else
                {
                    supLen = supLen / coefDivMaxSize;
                }
            }
            else
            {
                supLen = supLen / coefDivMaxSize;
            }
            // The refinement factor is floored at 0.5.
            if (MathHelper.IsLesser(nElements, 0.5, 1e-10))
            {
                nElements = 0.5;
            }

            // Both mesh settings are assigned before Update.
            analysisModel.MeshSetup.ElementSize = supLen;
            analysisModel.MeshSetup.RefinementFactor = nElements;
            analysisModel.MeshSetup.Update();
            // Every wall receives the same element size, added in the same OfType order used to
            // fill regions, so steps and regions stay aligned.
            foreach (Wall2D wall in drMember.Items.OfType<Wall2D>())
            {
                nYsteps.Add(supLen);
                memberPart2DForceDefinitionLength.Add(wall, supLen);
            }
            for (int i = 0; i < nYsteps.Count; i++)
            {
                nXsteps.Add(nYsteps[i]);
            }
            analysisModel.SetElementSize(supLen);

            // Per-outline-segment positions computed on the merged outline; used for the wall
            // meshing and again when sizing bearing plates.
            IDictionary<ISegment2D, IList<AddPosition>> addPositions = ComputeAddPositions(deskRegion);
            IList<MeshInput2D> meshInputs;
            // When the command line contains either of two switches read from the resource table
            // (compared case-insensitively), the walls use refined mesh inputs from
            // analysisModel.MeshRefinements instead of the add positions.
            if (Environment.GetCommandLineArgs().Contains(ResourceStringTable.ReadString(12313), StringComparer.OrdinalIgnoreCase)
                || Environment.GetCommandLineArgs().Contains(ResourceStringTable.ReadString(12252), StringComparer.OrdinalIgnoreCase))
            {
                meshInputs = RegionMesher.CreateRefinedMeshInputs(regions, memberControlPoints, null, nXsteps, analysisModel.MeshRefinements);
            }
            else
            {
                meshInputs = RegionMesher.CreateMeshInputs(regions, memberControlPoints, null, nXsteps, addPositions);
            }
            // A failed wall meshing ends the method with null; any dictionary entries already made
            // stay as they are.
            if (meshInputs == null)
            {
                return null;
            }
            // Keys each mesh input by its wall and inserts any queued extra nodes for that wall.
            foreach (MeshInput2D meshInput in meshInputs)
            {
                processedRegions.TryGetValue(meshInput.Mesh.Region, out memberPart);
                elementPoints.Add(memberPart, meshInput);
                if (memberNodes.TryGetValue(memberPart, out IList<Tuple<Point, Node>> nodes))
                {
                    foreach (Tuple<Point, Node> node in nodes)
                    {
                        meshInput.Mesh.AddNode(node.Item1, node.Item2);
                    }
                }
            }

            // Starting id for support nodes created below, which receive consecutive ids from
            // lastPointId + 1.
            int lastPointId = memberControlPoints.Count > 0 ? memberControlPoints.Max(DelegateCache.PointSelectors.GetModelItemCode) : 0;
            memberControlPoints.Clear();
            // Reuses one node for several point supports at the same point on a bearing plate.
            IDictionary<Point2D, Node> supportPointNodes = new Dictionary<Point2D, Node>();

            foreach (Support support in drMember.Supports)
            {
                // Each distributed support point is registered only once, with a node in
                // NodesByPoint, the wall parts it touches and its load length.
                if (support is DistributedPointSupport2D)
                {
                    DistributedPointSupport2D distributedSupport = support as DistributedPointSupport2D;
                    IDictionary<MemberPart2D, IList<ISegment2D>> segmentsByMemberPart = MemberPartLocator.FindSegmentsAt(distributedSupport.Point, drMember, false);
                    // Supports for which MemberPartLocator.FindSegmentsAt returns null are
                    // skipped.
                    if (segmentsByMemberPart != null)
                    {
                        if (!NodesByPoint.ContainsKey(distributedSupport.Point))
                        {
                            Point supportPoint = distributedSupport.Point.ToPoint();
                            Node supportNode = new Node(supportPoint.X, supportPoint.Y, 0d);
                            // The node gets id -1 instead of an id from lastPointId, and it is not
                            // added to memberControlPoints.
                            supportNode.Id = -1;
                            NodesByPoint.Add(distributedSupport.Point, supportNode);
                            // Stores only the member parts accepted by IsWallMemberPart.
                            memberPartsByPoint.Add(distributedSupport.Point, segmentsByMemberPart.Where(DelegateCache.PointSelectors.IsWallMemberPart).Select(DelegateCache.PointSelectors.GetMemberPartOfPair).ToList());
                            loadLengthsByPoint.Add(distributedSupport.Point, distributedSupport.Length);
                            // With a direction set, only the touched segments whose matching
                            // boundary edge runs along that direction are kept. The edge tangent
                            // must have an angle of zero within Tolerance to the direction, so an
                            // edge pointing the opposite way (180 degrees) does not match.
                            if (distributedSupport.UseDirection)
                            {
                                IList<ISegment2D> directedSegments = new List<ISegment2D>();
                                List<ISegment2D> remainingSegments = segmentsByMemberPart.SelectMany(DelegateCache.PointSelectors.GetSegmentsOfPair).ToList();
                                IPolyLine2D outline = deskRegion.Outline;
                                Point segmentStart = outline.StartPoint.ToPoint();
                                // A candidate matches an outer-outline edge when its end point
                                // lies on that edge within 1e-6. Each candidate is removed once
                                // matched, and the walk stops when none remain.
                                for (int i = 0; i < outline.Segments.Count; i++)
                                {
                                    if (remainingSegments.Count == 0)
                                    {
                                        break;
                                    }
                                    ISegment2D outlineSegment = outline.Segments[i];
                                    ISegment2D matchingSegment = null;
                                    foreach (ISegment2D candidate in remainingSegments)
                                    {
                                        Point candidateEnd = candidate.EndPoint.ToPoint();
                                        if (outlineSegment.IsPointOnSegment(ref segmentStart, ref candidateEnd, 1e-6, ref relativePosition))
                                        {
                                            matchingSegment = candidate;
                                            break;
                                        }
                                    }
                                    if (matchingSegment != null)
                                    {
                                        if (MathHelper.IsZero(Vector.AngleBetween(outlineSegment.GetTangent(ref segmentStart, 0d), distributedSupport.Direction), Tolerance))
                                        {
                                            directedSegments.Add(matchingSegment);
                                        }
                                        remainingSegments.Remove(matchingSegment);
                                    }
                                    // The next edge starts at this edge's end point, which
                                    // GetTangent and IsPointOnSegment need as their start
                                    // reference.
                                    segmentStart = outlineSegment.EndPoint.ToPoint();
                                }
                                // Candidates not found on the outer outline are searched for in
                                // the same way on each opening.
                                foreach (IPolyLine2D opening in deskRegion.Openings)
                                {
                                    outline = opening;
                                    segmentStart = opening.StartPoint.ToPoint();
                                    for (int i = 0; i < opening.Segments.Count; i++)
                                    {
                                        if (remainingSegments.Count == 0)
                                        {
                                            break;
                                        }
                                        ISegment2D outlineSegment = outline.Segments[i];
                                        ISegment2D matchingSegment = null;
                                        foreach (ISegment2D candidate in remainingSegments)
                                        {
                                            Point candidateEnd = candidate.EndPoint.ToPoint();
                                            if (outlineSegment.IsPointOnSegment(ref segmentStart, ref candidateEnd, 1e-6, ref relativePosition))
                                            {
                                                matchingSegment = candidate;
                                                break;
                                            }
                                        }
                                        if (matchingSegment != null)
                                        {
                                            if (MathHelper.IsZero(Vector.AngleBetween(outlineSegment.GetTangent(ref segmentStart, 0d), distributedSupport.Direction), Tolerance))
                                            {
                                                directedSegments.Add(matchingSegment);
                                            }
                                            remainingSegments.Remove(matchingSegment);
                                        }
                                        segmentStart = outlineSegment.EndPoint.ToPoint();
                                    }
                                }
                                // Removes the undirected segments from the lists returned by
                                // FindSegmentsAt, so the stored dictionary holds only directed
                                // segments. ToList copies each list so it can be changed while
                                // being iterated.
                                foreach (KeyValuePair<MemberPart2D, IList<ISegment2D>> pair in segmentsByMemberPart)
                                {
                                    foreach (ISegment2D segment in pair.Value.ToList())
                                    {
                                        if (!directedSegments.Contains(segment))
                                        {
                                            pair.Value.Remove(segment);
                                        }
                                    }
                                }
                                // Segment lists per point are stored only for supports that use a
                                // direction.
                                segmentsByPointAndMemberPart.Add(distributedSupport.Point, segmentsByMemberPart);
                                // Loaded-area data is recorded only when the concrete setup is
                                // IConcSetupECEN, the support is a partially loaded area, and it
                                // has a LoadedArea.
                                if (drModel.ConcreteSetup is IConcSetupECEN && distributedSupport.IsPartiallyLoadedArea)
                                {
                                    if (distributedSupport.LoadedArea != null)
                                    {
                                        LoadedAreaInfo loadedArea = new LoadedAreaInfo();
                                        loadedArea.LoadedArea = distributedSupport.LoadedArea;
                                        PartiallyLoadedArea3D loadedArea3D = distributedSupport.GetAttribute<PartiallyLoadedArea3D>();
                                        loadedArea.LoadedArea3D = loadedArea3D;
                                        loadedAreasByPoint.Add(distributedSupport.Point, loadedArea);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (support is PointSupport2D)
                {
                    // SolverDataFilter carries the support so its predicates can match a fixing
                    // device at the support point.
                    SolverDataFilter solverDataFilter = new SolverDataFilter();
                    solverDataFilter.PointSupport = support as PointSupport2D;
                    IDictionary<MemberPart2D, IList<ISegment2D>> segmentsByMemberPart = MemberPartLocator.FindSegmentsAt(solverDataFilter.PointSupport.Point, drMember, true);
                    if (segmentsByMemberPart != null)
                    {
                        // Fixing devices are looked up in drModel.Member, and a device at the
                        // support takes over the node registration for that point.
                        FixingDevicePoint2D fixingDevice = drModel.Member.Items.OfType<FixingDevicePoint2D>().FirstOrDefault(solverDataFilter.IsFixingDeviceAtSupport);
                        if (fixingDevice != null)
                        {
                            // Each device point is registered once; the devices loop further down
                            // skips points handled here.
                            if (!NodesByFixingDevice.ContainsKey(fixingDevice.Point))
                            {
                                IList<ModelBase> reinforcements = fixingDevice.GetReinforcements(drModel);
                                if (reinforcements != null)
                                {
                                    Point devicePoint = fixingDevice.Point.ToPoint();
                                    // The node's z coordinate is Tolerance when computeStiffness
                                    // is set and 0 otherwise.
                                    Node deviceNode = new Node(devicePoint.X, devicePoint.Y, computeStiffness ? Tolerance : 0d);
                                    deviceNode.Id = -1;
                                    NodesByFixingDevice.Add(fixingDevice.Point, deviceNode);
                                    loadLengthsByFixingDevice.Add(fixingDevice.Point, fixingDevice.LoadLength);
                                    memberPartsByFixingDevice.Add(fixingDevice.Point, segmentsByMemberPart.Where(DelegateCache.PointSelectors.IsWallPartPair).Select(DelegateCache.PointSelectors.GetPairMemberPart).ToList());
                                    List<IReinforcement2D> deviceReinforcements = reinforcements.OfType<IReinforcement2D>().ToList();
                                    reinforcementsByFixingDevice.Add(fixingDevice.Point, deviceReinforcements);
                                }
                                else
                                {
                                    Point devicePoint = fixingDevice.Point.ToPoint();
                                    Node deviceNode = new Node(devicePoint.X, devicePoint.Y, 0d);
                                    deviceNode.Id = -1;
                                    NodesByFixingDevice.Add(fixingDevice.Point, deviceNode);
                                    loadLengthsByFixingDevice.Add(fixingDevice.Point, fixingDevice.LoadLength);
                                    memberPartsByFixingDevice.Add(fixingDevice.Point, segmentsByMemberPart.Where(DelegateCache.PointSelectors.IsWallPartKey).Select(DelegateCache.PointSelectors.GetKeyMemberPart).ToList());
                                }
                            }
                        }
                        else
                        {
                            // A point support without a fixing device gets a node only if it
                            // touches a bearing plate. That node is queued in memberNodes for the
                            // plate and added to memberControlPoints, so it becomes part of the
                            // plate mesh.
                            if (segmentsByMemberPart.Any(DelegateCache.PointSelectors.IsBearingPlatePart))
                            {
                                KeyValuePair<MemberPart2D, IList<ISegment2D>> bearingPair = segmentsByMemberPart.First(DelegateCache.PointSelectors.IsBearingPlatePair);
                                MemberPart2D bearingPart = bearingPair.Key;
                                Node supportNode = null;
                                if (supportPointNodes.ContainsKey(solverDataFilter.PointSupport.Point))
                                {
                                    supportNode = supportPointNodes[solverDataFilter.PointSupport.Point];
                                }
                                else
                                {
                                    Point supportPoint = solverDataFilter.PointSupport.Point.ToPoint();
                                    supportNode = new Node(supportPoint.X, supportPoint.Y, 0d);
                                    supportNode.Id = ++lastPointId;
                                    memberControlPoints.Add(supportNode);
                                    if (!memberNodes.TryGetValue(bearingPart, out IList<Tuple<Point, Node>> partNodes))
                                    {
                                        partNodes = new List<Tuple<Point, Node>>();
                                        memberNodes.Add(bearingPart, partNodes);
                                    }
                                    partNodes.Add(Tuple.Create(solverDataFilter.PointSupport.Point.ToPoint(), supportNode));
                                    supportPointNodes.Add(solverDataFilter.PointSupport.Point, supportNode);
                                }
                                // Each such support maps to a one-node list; two supports at the
                                // same point share that node.
                                List<Node> nodesOfSupport = new List<Node>();
                                nodesOfSupport.Add(supportNode);
                                supportNodes.Add(support, nodesOfSupport);
                            }
                        }
                    }
                }
            }

            // Partially loaded areas follow the directed distributed-support path, but direction
            // filtering always applies and the load length is half the area width; width 0.3 gives
            // 0.15.
            if (drModel.ConcreteSetup is IConcSetupECEN)
            {
                foreach (PartiallyLoadedArea2D partialArea in drMember.Items.OfType<PartiallyLoadedArea2D>())
                {
                    IDictionary<MemberPart2D, IList<ISegment2D>> segmentsByMemberPart = MemberPartLocator.FindSegmentsAt(partialArea.Point, drMember, false);
                    if (segmentsByMemberPart != null)
                    {
                        // A point already registered by a distributed support keeps its existing
                        // entries, and the area is skipped.
                        if (!NodesByPoint.ContainsKey(partialArea.Point))
                        {
                            Point areaPoint = partialArea.Point.ToPoint();
                            Node areaNode = new Node(areaPoint.X, areaPoint.Y, 0d);
                            areaNode.Id = -1;
                            NodesByPoint.Add(partialArea.Point, areaNode);
                            memberPartsByPoint.Add(partialArea.Point, segmentsByMemberPart.Where(DelegateCache.PointSelectors.IsWallKeyPair).Select(DelegateCache.PointSelectors.GetPairMemberPartAlt).ToList());
                            loadLengthsByPoint.Add(partialArea.Point, partialArea.Width / 2d);
                            IList<ISegment2D> directedSegments = new List<ISegment2D>();
                            List<ISegment2D> remainingSegments = segmentsByMemberPart.SelectMany(DelegateCache.PointSelectors.GetPairSegments).ToList();
                            IPolyLine2D outline = deskRegion.Outline;
                            Point segmentStart = outline.StartPoint.ToPoint();
                            for (int i = 0; i < outline.Segments.Count; i++)
                            {
                                if (remainingSegments.Count == 0)
                                {
                                    break;
                                }
                                ISegment2D outlineSegment = outline.Segments[i];
                                ISegment2D matchingSegment = null;
                                foreach (ISegment2D candidate in remainingSegments)
                                {
                                    Point candidateEnd = candidate.EndPoint.ToPoint();
                                    if (outlineSegment.IsPointOnSegment(ref segmentStart, ref candidateEnd, 1e-6, ref relativePosition))
                                    {
                                        matchingSegment = candidate;
                                        break;
                                    }
                                }
                                if (matchingSegment != null)
                                {
                                    if (MathHelper.IsZero(Vector.AngleBetween(outlineSegment.GetTangent(ref segmentStart, 0d), partialArea.Direction), Tolerance))
                                    {
                                        directedSegments.Add(matchingSegment);
                                    }
                                    remainingSegments.Remove(matchingSegment);
                                }
                                segmentStart = outlineSegment.EndPoint.ToPoint();
                            }
                            // Candidates not matched on the outer outline are searched for on each
                            // opening.
                            foreach (IPolyLine2D opening in deskRegion.Openings)
                            {
                                outline = opening;
                                segmentStart = opening.StartPoint.ToPoint();
                                for (int i = 0; i < opening.Segments.Count; i++)
                                {
                                    if (remainingSegments.Count == 0)
                                    {
                                        break;
                                    }
                                    ISegment2D outlineSegment = outline.Segments[i];
                                    ISegment2D matchingSegment = null;
                                    foreach (ISegment2D candidate in remainingSegments)
                                    {
                                        Point candidateEnd = candidate.EndPoint.ToPoint();
                                        if (outlineSegment.IsPointOnSegment(ref segmentStart, ref candidateEnd, 1e-6, ref relativePosition))
                                        {
                                            matchingSegment = candidate;
                                            break;
                                        }
                                    }
                                    if (matchingSegment != null)
                                    {
                                        if (MathHelper.IsZero(Vector.AngleBetween(outlineSegment.GetTangent(ref segmentStart, 0d), partialArea.Direction), Tolerance))
                                        {
                                            directedSegments.Add(matchingSegment);
                                        }
                                        remainingSegments.Remove(matchingSegment);
                                    }
                                    segmentStart = outlineSegment.EndPoint.ToPoint();
                                }
                            }
                            // Keeps only the segments whose edge runs along the area's direction;
                            // the copy through ToList allows removal during iteration.
                            foreach (KeyValuePair<MemberPart2D, IList<ISegment2D>> pair in segmentsByMemberPart)
                            {
                                foreach (ISegment2D segment in pair.Value.ToList())
                                {
                                    if (!directedSegments.Contains(segment))
                                    {
                                        pair.Value.Remove(segment);
                                    }
                                }
                            }
                            segmentsByPointAndMemberPart.Add(partialArea.Point, segmentsByMemberPart);
                            // Loaded-area data is stored only when the area has a LoadedArea.
                            if (partialArea.LoadedArea != null)
                            {
                                LoadedAreaInfo loadedArea = new LoadedAreaInfo();
                                loadedArea.LoadedArea = partialArea.LoadedArea;
                                PartiallyLoadedArea3D loadedArea3D = partialArea.GetAttribute<PartiallyLoadedArea3D>();
                                loadedArea.LoadedArea3D = loadedArea3D;
                                loadedAreasByPoint.Add(partialArea.Point, loadedArea);
                            }
                        }
                    }
                }
            }

            // Registers fixing devices not already reached through a point support. A null
            // FindSegmentsAt result becomes an empty dictionary, so the device is stored with an
            // empty member-part list.
            foreach (FixingDevicePoint2D fixingDevice in drModel.Member.Items.OfType<FixingDevicePoint2D>())
            {
                if (!NodesByFixingDevice.ContainsKey(fixingDevice.Point))
                {
                    IList<ModelBase> reinforcements = fixingDevice.GetReinforcements(drModel);
                    if (reinforcements != null)
                    {
                        Point devicePoint = fixingDevice.Point.ToPoint();
                        Node deviceNode = new Node(devicePoint.X, devicePoint.Y, computeStiffness ? Tolerance : 0d);
                        deviceNode.Id = -1;
                        NodesByFixingDevice.Add(fixingDevice.Point, deviceNode);
                        loadLengthsByFixingDevice.Add(fixingDevice.Point, fixingDevice.LoadLength);
                        IDictionary<MemberPart2D, IList<ISegment2D>> segmentsByMemberPart = MemberPartLocator.FindSegmentsAt(fixingDevice.Point, drMember, true) ?? new Dictionary<MemberPart2D, IList<ISegment2D>>();
                        memberPartsByFixingDevice.Add(fixingDevice.Point, segmentsByMemberPart.Where(DelegateCache.PointSelectors.IsWallFromPair).Select(DelegateCache.PointSelectors.GetPairMemberPartBase).ToList());
                        List<IReinforcement2D> deviceReinforcements = reinforcements.OfType<IReinforcement2D>().ToList();
                        reinforcementsByFixingDevice.Add(fixingDevice.Point, deviceReinforcements);
                    }
                    else
                    {
                        Point devicePoint = fixingDevice.Point.ToPoint();
                        Node deviceNode = new Node(devicePoint.X, devicePoint.Y, 0d);
                        deviceNode.Id = -1;
                        NodesByFixingDevice.Add(fixingDevice.Point, deviceNode);
                        loadLengthsByFixingDevice.Add(fixingDevice.Point, fixingDevice.LoadLength);
                        IDictionary<MemberPart2D, IList<ISegment2D>> segmentsByMemberPart = MemberPartLocator.FindSegmentsAt(fixingDevice.Point, drMember, true) ?? new Dictionary<MemberPart2D, IList<ISegment2D>>();
                        memberPartsByFixingDevice.Add(fixingDevice.Point, segmentsByMemberPart.Where(DelegateCache.PointSelectors.IsWallPairEntry).Select(DelegateCache.PointSelectors.GetPairMemberPartEntry).ToList());
                    }
                }
            }

            // When no bearing-plate support node was created, a single node at (0, 0, 1000) with
            // id lastPointId is put into the control points before plate meshing.
            if (memberControlPoints.Count == 0)
            {
                Node defaultNode = new Node(0d, 0d, 1000d);
                defaultNode.Id = lastPointId;
                memberControlPoints.Add(defaultNode);
            }
            // Resets the per-pass lists for the plate pass; elementPoints keeps the wall results,
            // which plate sizing reads.
            regions.Clear();
            nXsteps.Clear();
            processedRegions.Clear();

            // Each bearing plate's step length comes from the walls joined to it along connection
            // lines.
            foreach (BearingPlate2D bearingPlate in drMember.Items.OfType<BearingPlate2D>())
            {
                BearingPlateConnectionFilter connectionFilter = new BearingPlateConnectionFilter();
                connectionFilter.Plate = bearingPlate;
                connectionFilter.Plate.CheckRegion(nonConformities);
                regions.Add(connectionFilter.Plate.Region);
                // Inputs for the plate step: the closest node spacing on joined walls, the length
                // of the plate's own connected edge, and the smallest add-position size, starting
                // from the wall size.
                double minNodeDistance = double.MaxValue;
                double connectionLength = 0d;
                double plateElementSize = supLen;
                foreach (ConnectionLine2D connectionLine in drMember.SolverData.OfType<ConnectionLine2D>().Where(connectionFilter.IsConnectedToPlate))
                {
                    foreach (KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> connection in connectionLine.Connection.SegmentsByMemberPart)
                    {
                        // For each other part already meshed, looks at the part of its mesh along
                        // the connection line.
                        if (connection.Key != connectionFilter.Plate)
                        {
                            if (elementPoints.TryGetValue(connection.Key, out MeshInput2D connectedMesh))
                            {
                                foreach (ConnectionLineSegment lineSegment in connection.Value)
                                {
                                    foreach (KeyValuePair<ISegment2D, IList<AddPosition>> addPosition in addPositions)
                                    {
                                        Point positionEnd = addPosition.Key.EndPoint.ToPoint();
                                        Point lineStart = lineSegment.StartPoint;
                                        // Takes the first add position whose segment end lies on
                                        // the connection segment within 1e-5, and lowers the plate
                                        // size to that position's smallest size.
                                        if (lineSegment.Segment.IsPointOnSegment(ref lineStart, ref positionEnd, 1e-5, ref relativePosition))
                                        {
                                            plateElementSize = Math.Min(plateElementSize, addPosition.Value.Min(DelegateCache.PointSelectors.ReadMinSize));
                                            break;
                                        }
                                    }
                                    // Records the smallest distance between consecutive wall mesh
                                    // nodes on the connection segment.
                                    IList<Node> segmentNodes = connectedMesh.Mesh.GetNodesOnSegment(lineSegment.Segment);
                                    if (segmentNodes.Count > 0)
                                    {
                                        Node previousNode = segmentNodes[0];
                                        for (int i = 1; i < segmentNodes.Count; i++)
                                        {
                                            Node currentNode = segmentNodes[i];
                                            double distance = previousNode.DistanceTo(currentNode);
                                            minNodeDistance = Math.Min(minNodeDistance, distance);
                                            previousNode = currentNode;
                                        }
                                    }
                                }
                            }
                        }
                        else if (connection.Value.Count > 0)
                        {
                            ISegment2D plateSegment = connection.Value.FirstOrDefault().Segment;
                            Point segmentStart = connection.Key.Region.Outline.StartPoint.ToPoint();
                            foreach (ISegment2D segment in connection.Key.Region.Outline.Segments)
                            {
                                if (segment == plateSegment)
                                {
                                    connectionLength = segment.GetLength(ref segmentStart);
                                    break;
                                }
                                segmentStart = segment.EndPoint.ToPoint();
                            }
                            // Openings are searched only when the outer outline gave no length, to
                            // within 1e-9.
                            if (MathHelper.IsZero(connectionLength, 1e-9))
                            {
                                foreach (IPolyLine2D opening in connection.Key.Region.Openings)
                                {
                                    segmentStart = opening.StartPoint.ToPoint();
                                    foreach (ISegment2D segment in opening.Segments)
                                    {
                                        if (segment == plateSegment)
                                        {
                                            connectionLength = segment.GetLength(ref segmentStart);
                                            break;
                                        }
                                        segmentStart = segment.EndPoint.ToPoint();
                                    }
                                }
                            }
                        }
                    }
                }
                // ComputeStepLength gets a factor of 2/3 with the node spacing and edge length.
                // Its result is floored at two thirds of the plate size, for example 0.04 for a
                // size of 0.06.
                double stepLength = ComputeStepLength(2d / 3d, minNodeDistance, connectionLength, 0);
                stepLength = Math.Max(stepLength, plateElementSize * 2d / 3d);
                nXsteps.Add(stepLength);
                processedRegions.Add(connectionFilter.Plate.Region, connectionFilter.Plate);
            }

            // Plates are meshed with the support nodes as control points and without add
            // positions, and a null result again makes the method return null.
            meshInputs = RegionMesher.CreateMeshInputs(regions, memberControlPoints, null, nXsteps, null);
            if (meshInputs == null)
            {
                return null;
            }
            // Keys each plate mesh by its plate and inserts the support nodes queued for it in
            // memberNodes.
            foreach (MeshInput2D meshInput in meshInputs)
            {
                processedRegions.TryGetValue(meshInput.Mesh.Region, out memberPart);
                elementPoints.Add(memberPart, meshInput);
                if (memberNodes.TryGetValue(memberPart, out IList<Tuple<Point, Node>> nodes))
                {
                    foreach (Tuple<Point, Node> node in nodes)
                    {
                        meshInput.Mesh.AddNode(node.Item1, node.Item2);
                    }
                }
            }

            // The dictionary now holds the mesh inputs of both walls and bearing plates.
            return elementPoints;
        }
    }
}
