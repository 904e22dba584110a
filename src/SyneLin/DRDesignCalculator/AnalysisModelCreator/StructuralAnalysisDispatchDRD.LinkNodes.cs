/*
 * Turns one 2D link point into analysis-model nodes, constraints and a bush that tie reinforcement
 * ends to the meshed panels around them. Each point of the link that has a node in
 * cachedNodesOnLines and lies on a reinforcement contributes that node and a direction. A centre
 * node at the first such node's Z gathers them through an RBE2. A second centre node at Z = 0 is
 * spread over the panel mesh nodes through an RBE3 whose weights come from FreeLoadMapper. A CBush
 * joins the two centre nodes, and the result is cached per link so later calls return the same
 * node.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CI;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using SyneLin.DRDesign;
    using Singletons;

    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns null, with vectorRestrains left at (1, 0) and memberParts empty, when node2D is
        /// null or none of its points yields a part. On a cache hit it returns the stored node and
        /// vector, but memberParts stays empty even though the first call filled it.
        /// excludeNodeWithPanel only matters when calculateSprings is true.
        /// </summary>
        private AnalysisModel.Node ResolveLinkNode(
            Point2DLink node2D, 
            bool excludeNodeWithPanel, 
            bool calculateSprings, 
            out Vector vectorRestrains, 
            out IList<MemberPart2D> memberParts)
        {
            // The default (1, 0) is also the reference direction for the sign check on the
            // averaged panel vector further down.
            vectorRestrains = new Vector(1, 0);
            memberParts = new List<MemberPart2D>();
            AnalysisModel.Node node3DCentr = null;

            if (node2D != null)
            {
                Tuple<AnalysisModel.Node, Vector> nodeCached;
                // Returning here keeps a second call from adding duplicate nodes, RBE2/RBE3
                // elements, springs and bushes for the same link.
                if (this.cachedNodesWithVector.TryGetValue(node2D, out nodeCached))
                {
                    vectorRestrains = nodeCached.Item2;

                    return nodeCached.Item1;
                }

                var parts = new List<Tuple<AnalysisModel.Node, Vector, IReinforcement2D>>();

                foreach (var point2D in node2D.Point2ds)
                {
                    Tuple<AnalysisModel.Node, AnalysisModel.Node> nodesOnLine;
                    // A point is skipped unless cachedNodesOnLines already holds a node pair for
                    // its exact position, so that cache must be filled before this method runs.
                    if (this.cachedNodesOnLines.TryGetValue(point2D.Position, out nodesOnLine))
                    {
                        // The exact Contains match is tried first, and ContainsEx only when it
                        // finds nothing. The first branch reads the direction of the polyline's
                        // first segment at relative position 0 and negates it. The second reads
                        // the last segment at position 1.
                        IReinforcement2D value = this.drModel.Connection.Reinforcements.FirstOrDefault(x => x.Points.Contains(point2D));

                        if (value != null)
                        {
                            var fromNodePosition = StructuralAnalysisDispatchDRD.GetPointOfPoint2DLink(value.Polyline.StartPoint);
                            var localXDirection = StructuralAnalysisDispatchDRD.GetVector(value.Polyline.Segments[0], ref fromNodePosition, 0);
                            localXDirection.Normalize();

                            AnalysisModel.Node node = nodesOnLine.Item1;
                            // When stiffness is not being computed, a bush node from
                            // CreateBushNode stands in for the line node and becomes the RBE2
                            // dependent.
                            if (!this.computeStiffness)
                            {
                                node = this.CreateBushNode(nodesOnLine.Item1, localXDirection, value);
                            }

                            parts.Add(Tuple.Create(node, localXDirection * -1, value));
                        }
                        else
                        {
                            value = this.drModel.Connection.Reinforcements.FirstOrDefault(x => x.Points.ContainsEx(point2D));

                            if (value != null)
                            {
                                var fromNodePosition = StructuralAnalysisDispatchDRD.GetPointOfPoint2DLink(value.Polyline.StartPoint);

                                if (value.Polyline.Segments.Count > 1)
                                {
                                    // For a polyline with several segments, the last segment
                                    // starts where the second-to-last one ends. A single segment
                                    // starts at the polyline start point.
                                    fromNodePosition = StructuralAnalysisDispatchDRD.GetPointOfPoint2DLink(value.Polyline.Segments[value.Polyline.Segments.Count - 2].EndPoint);
                                }

                                var localXDirection = StructuralAnalysisDispatchDRD.GetVector(value.Polyline.Segments.Last(), ref fromNodePosition, 1);
                                localXDirection.Normalize();

                                AnalysisModel.Node node = nodesOnLine.Item1;
                                if (!this.computeStiffness)
                                {
                                    node = this.CreateBushNode(nodesOnLine.Item1, localXDirection, value);
                                }

                                parts.Add(Tuple.Create(node, localXDirection, value));
                            }
                        }
                    }
                }

                // Nothing is added to the model or cached on this path, so a later call for the
                // same link tries again.
                if (parts.Count == 0)
                {
                    return null;
                }

                var point = node2D.Centre.Position;
                double x = point.X;

                point = node2D.Centre.Position;
                node3DCentr = new AnalysisModel.Node(x, point.Y, parts[0].Item1.Z);

                // Ids come from the shared nodeCounter, incremented before use, so they never
                // repeat within this dispatcher.
                int nodeNumber = ++this.nodeCounter;

                node3DCentr.Id = nodeNumber;

                this.analysisModel.Nodes.Add(node3DCentr);

                // The centre node is the RBE2 independent node; each part node is added as a
                // dependent in the loop below.
                var rbe = new AnalysisModel.Rbe2();
                rbe.IndependentNode = node3DCentr.Id;
                rbe.Name = ResourceStringTable.ReadString(12310);
                rbe.Id = this.cBushPropertySetter.GetNextId();
                bool updateNode = this.cBushPropertySetter.Register(rbe, rbe.Id);

                this.analysisModel.Rbe2.Add(rbe);

                // Two springs of stiffness 1000 are put on global axes 4 and 5 of the centre node,
                // each with its own id from cBushPropertySetter.
                if (calculateSprings && !excludeNodeWithPanel)
                {
                    var springX = new AnalysisModel.Spring();
                    springX.AnalysisGlobalAxis = 4;
                    springX.Node = node3DCentr.Id;
                    springX.Stiffness = 1000;
                    springX.Id = this.cBushPropertySetter.GetNextId();
                    bool updateNode2 = this.cBushPropertySetter.Register(springX, springX.Id);
                    this.analysisModel.Springs.Add(springX);

                    var springY = new AnalysisModel.Spring();
                    springY.AnalysisGlobalAxis = 5;
                    springY.Node = node3DCentr.Id;
                    springY.Stiffness = 1000;
                    springY.Id = this.cBushPropertySetter.GetNextId();
                    this.cBushPropertySetter.Register(springY, springY.Id);
                    this.analysisModel.Springs.Add(springY);
                }

                var point3DCentr = node2D.Centre.Position;
                double x1 = point3DCentr.X;

                point3DCentr = node2D.Centre.Position;

                // This second centre node has the same XY as the first but sits at Z = 0, and it
                // becomes the RBE3 independent node.
                var node3DzCentr = new AnalysisModel.Node(x1, point3DCentr.Y, 0);

                int nodeZNumber = ++this.nodeCounter;

                node3DzCentr.Id = nodeZNumber;

                this.analysisModel.Nodes.Add(node3DzCentr);

                Vector resultantVector = default(Vector);
                double weightedArea = 0;

                List<AnalysisModel.IFemElement2D> elements = new List<AnalysisModel.IFemElement2D>();
                List<IPoint3D> nodesPanel = new List<IPoint3D>();
                List<Tuple<Point, Point>> dirAreas = new List<Tuple<Point, Point>>();
                var nodeAreaCache = new Dictionary<MemberPart2D, Tuple<double, double>>();

                Point lineStartPoint = default(Point);

                foreach (var part in parts)
                {
                    var partNode = part.Item1;
                    // The part node's position is the origin of the ray cast along the part
                    // direction against each member edge.
                    lineStartPoint = new Point(partNode.X, partNode.Y);

                    var localXDirection = part.Item2;

                    rbe.DependentNodes.Add(partNode.Id);

                    this.AddEccentricity(partNode, localXDirection);

                    IList<MemberPart2D> individualMembers = part.Item3.GetIndividualMembers(this.drModel.Connection);

                    Tuple<double, double> nodeWithAreaCache = null;
                    IntersectionData intersectionData = null;

                    // Member parts are searched in order, and the search stops at the first one
                    // whose edge is hit exactly at the ray origin.
                    foreach (var memberPart in individualMembers)
                    {
                        if (!memberParts.Contains(memberPart))
                        {
                            memberParts.Add(memberPart);
                        }

                        // Resetting here means that, after the break, nodeWithAreaCache belongs to
                        // the member part that was actually hit.
                        nodeWithAreaCache = null;

                        MeshInput2D mesh;
                        if (this.MemberPartResults.TryGetValue(memberPart, out mesh))
                        {
                            // A member part's mesh elements and nodes are added only once per
                            // call, and Except keeps nodesPanel free of repeated nodes.
                            if (!nodeAreaCache.ContainsKey(memberPart))
                            {
                                elements.AddRange(mesh.Elements);
                                nodesPanel.AddRange(mesh.Nodes.Except(nodesPanel));
                            }

                            if (!nodeAreaCache.TryGetValue(memberPart, out nodeWithAreaCache))
                            {
                                nodeWithAreaCache = mesh.Polygon.CalculateArea();
                                nodeAreaCache.Add(memberPart, nodeWithAreaCache);
                            }
                        }

                        List<IntersectionData> intersections = GeometryUtils.Intersection2D.SegmentIntersection(memberPart.Edge, ref lineStartPoint, ref localXDirection)?.Where(IsIntersectionPointProperLocated).ToList();

                        if (intersections != null)
                        {
                            if (intersections.Count > 0)
                            {
                                Point intersection2D = lineStartPoint;
                                foreach (var intersection in intersections)
                                {
                                    // An intersection counts only if it lies within 1e-6 of the
                                    // ray origin, that is, where the reinforcement end touches the
                                    // edge.
                                    if (intersection2D.DistanceTo(intersection.IntersectionPoint).IsZero(1e-06))
                                    {
                                        intersectionData = intersection;
                                        break;
                                    }
                                }
                            }
                        }

                        if (intersectionData != null)
                        {
                            break;
                        }
                    }

                    if (intersectionData != null)
                    {
                        var segmentStartPoint = intersectionData.SegmentStartPoint;
                        var correctVectorToPanel = StructuralAnalysisDispatchDRD.GetVector(intersectionData.Segment, ref segmentStartPoint, intersectionData.RelativePosition);

                        resultantVector = Vector.Add(resultantVector, correctVectorToPanel);

                        weightedArea += part.Item3.Force * part.Item3.Direction.Y;

                        if (nodeWithAreaCache != null)
                        {
                            // Example: Item2 = 50 and Thickness = 4 give lengths 100 and 40, so
                            // the patch is 100 long. On a 300-long segment hit at 0.5, the ends
                            // fall at max(150 − 50, 0)/300 ≈ 0.333 and min(150 + 50, 300)/300 ≈
                            // 0.667. The Max/Min calls clamp a patch near a segment end to the
                            // segment.
                            double patchLength = nodeWithAreaCache.Item2 * 2;
                            double patchThickness = part.Item3.Thickness * 10;

                            double lineTotalLength = Math.Max(patchLength, patchThickness);

                            double vectorLength = StructuralAnalysisDispatchDRD.GetSegmentLength(intersectionData.Segment, ref segmentStartPoint);
                            double relativeLenghtVector = Math.Max(vectorLength * intersectionData.RelativePosition - (lineTotalLength / 2), 0) / vectorLength;

                            var firstPatchPointOnPanel = StructuralAnalysisDispatchDRD.GetPointOnSegment(intersectionData.Segment, ref segmentStartPoint, relativeLenghtVector);

                            relativeLenghtVector = Math.Min(vectorLength * intersectionData.RelativePosition + (lineTotalLength / 2), vectorLength) / vectorLength;

                            var secondPatchPointOnPanel = StructuralAnalysisDispatchDRD.GetPointOnSegment(intersectionData.Segment, ref segmentStartPoint, relativeLenghtVector);

                            dirAreas.Add(Tuple.Create(firstPatchPointOnPanel, secondPatchPointOnPanel));
                        }
                    }
                }

                // parts is never empty here because of the earlier return, so this always averages
                // the summed panel directions.
                if (parts.Count > 0)
                {
                    resultantVector = resultantVector / parts.Count;
                }

                // WPF's Vector.AngleBetween gives signed degrees. A result more than 90° from (1,
                // 0) is reversed, so the stored direction points to the same side as the x axis.
                if (Math.Abs(Vector.AngleBetween(vectorRestrains, resultantVector)).IsGreater(90, 1e-10))
                {
                    resultantVector = resultantVector * (-1);
                }

                vectorRestrains = resultantVector;

                this.AddEccentricity(node3DzCentr, vectorRestrains);

                // The cache entry is added before the RBE3 and CBush are built, and later calls
                // return only node3DCentr and this vector.
                nodeCached = Tuple.Create(node3DCentr, vectorRestrains);

                this.cachedNodesWithVector.Add(node2D, nodeCached);

                AnalysisModel.IRbe3Advanced rbe3 = new AnalysisModel.Rbe3Advanced();
                rbe3.IndependentNode = node3DzCentr.Id;
                rbe3.Name = ResourceStringTable.ReadString(12298);
                rbe3.Id = this.cBushPropertySetter.GetNextId();
                this.cBushPropertySetter.Register(rbe3 as AnalysisModel.AnalysisElemBase, rbe3.Id);
                this.analysisModel.Rbe3.Add(rbe3);

                var rbe4DistributionAdvanced = new FreeLoadMapper(nodesPanel, elements, 2);

                // Each patch carries the same weight at both ends; with 4 patches that is 0.25.
                // With no patches no edge loads are built, and the RBE3 gets no loading nodes.
                double lineToArea = 1.0 / dirAreas.Count;
                IList<FreeLoadMapper.EdgeLoad> loads = new List<FreeLoadMapper.EdgeLoad>();

                foreach (var dirArea in dirAreas)
                {
                    loads.Add(
                        new FreeLoadMapper.EdgeLoad(
                            new Point3D(dirArea.Item1.X, dirArea.Item1.Y, 0),
                            new Point3D(dirArea.Item2.X, dirArea.Item2.Y, 0),
                            lineToArea,
                            lineToArea));
                }

                // Only forces that pass Roundoff(1e-05) are attached to the RBE3 as loading nodes.
                // Negligible ones are dropped.
                foreach (var forceInNode in rbe4DistributionAdvanced.ComputeForces(loads, 0, 1e-05))
                {
                    if (forceInNode.Roundoff(1e-05))
                    {
                        rbe3.AddNodeAndForceToLoadingNode(
                            forceInNode.GlobalNode,
                            forceInNode.Force,
                            ResourceStringTable.ReadString(12305));
                    }
                }

                // The mapper is freed once its forces have been read.
                rbe4DistributionAdvanced.Free();

                double areaForceX = 0;
                double areaForceY = 0;

                // Example: two parts with directions (1, 0) and (0, 1) and forces 3 and 5 give
                // sums of 3 and 5. These become 300 and 500 after scaling by 100. The X sum is
                // used for components 1, 3 and 4 and the Y sum for component 5.
                foreach (var part in parts.Select(p => p.Item3))
                {
                    areaForceX += part.Direction.X * part.Force;
                    areaForceY += part.Direction.Y * part.Force;
                }

                areaForceX = areaForceX * 100;
                areaForceY = areaForceY * 100;

                var pbush = new AnalysisModel.PBush();
                pbush.SetStiffness(1, areaForceX);
                pbush.SetStiffness(5, areaForceY);
                pbush.SetStiffness(4, areaForceX);
                pbush.SetStiffness(3, areaForceX);
                // PBush ids come from beamPropertyIds, a separate sequence from the
                // cBushPropertySetter ids used for elements.
                pbush.Id = this.beamPropertyIds.GetNextId();
                bool propertyAdded = this.beamPropertyIds.Register(pbush, pbush.Id);
                this.analysisModel.PBushes.Add(pbush);

                // The CBush joins the two centre nodes, oriented along vectorRestrains. Its local
                // system uses global Z and (Y, −X), which is vectorRestrains turned −90° in the
                // plane.
                var innerRbe = new AnalysisModel.CBush();
                innerRbe.PBushId = pbush.Id;
                innerRbe.NodeA = node3DCentr.Id;
                innerRbe.NodeB = node3DzCentr.Id;
                innerRbe.OrientationX = vectorRestrains.X;
                innerRbe.OrientationY = vectorRestrains.Y;
                innerRbe.OrientationZ = 0;
                innerRbe.Id = this.cBushPropertySetter.GetNextId();
                bool bushAdded = this.cBushPropertySetter.Register(innerRbe, innerRbe.Id);
                this.analysisModel.Bushes.Add(innerRbe);
                innerRbe.LocalCoordinateSystem = this.CreateLocalCoordinateSystem(
                    node3DCentr,
                    new Vector3D(0, 0, 1),
                    new Vector3D(vectorRestrains.Y, -vectorRestrains.X, 0));

                // Supports are matched by membership in the link's points. This runs on every
                // non-cached call, including those where the supported points produced no parts.
                IEnumerable<PointSupport2D> supports = this.drModel.Connection.Supports
                    .OfType<PointSupport2D>()
                    .Where(support => node2D.Point2ds.Contains(support));

                if (supports.Any())
                {
                    // Only the first support's angle is used. When it is nonzero, the centre node
                    // gets an eccentricity along the x axis rotated by that angle.
                    if (!supports.First().Angle.IsZero(1e-09))
                    {
                        Vector supportDirection = new Vector(1, 0);
                        supportDirection = supportDirection.Rotate(supports.First().Angle);
                        supportDirection.Normalize();
                        this.AddEccentricity(node3DCentr, supportDirection);
                    }

                    // Each matching support is recorded with a fresh list holding only the centre
                    // node, so support handling can find the node later.
                    foreach (var s in supports)
                    {
                        IDictionary<Support, IList<AnalysisModel.Node>> dictionary = this.cachedSupportsNodes;

                        PointSupport2D pointSupport2D = s;

                        List<AnalysisModel.Node> nodes = new List<AnalysisModel.Node>();
                        nodes.Add(node3DCentr);

                        dictionary.Add(pointSupport2D, nodes);
                    }
                }
            }

            return node3DCentr;
        }
    }
}
