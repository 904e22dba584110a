/*
 * Turns one 2D reinforcement into analysis-model nodes, truss elements, physical types and bond
 * data, and it can be called for several reinforcements at once. It reads the segment infos and
 * builds a polyline of the covered pieces. It then discretizes that polyline into node points,
 * with element length set by the thinnest member part's mid-thickness. For each pair of
 * consecutive nodes it creates a truss element and, when shapes exist, a 3D reinforcement element
 * from the shape polylines. When bonding applies it also creates bond elements and end elements
 * through Owner. Shared caches and the shared analysis model are touched inside PrimaryLock or
 * SecondaryLock, and node directions collected along the way feed CreateForceMpcs at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.EmbedmentProcessor.AnalysisModelCreator;
using Singletons;
using Node = AnalysisModel.Node;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private sealed partial class AnalysisContext
        {
            internal void ScanReinforcementSegments(IReinforcement2D reinforcement, ParallelLoopState loopState)
            {
                // capture holds the reinforcement and the segment-to-index map, and supplies the
                // delegates used for sorting and for matching model groups.
                ReinforcementCapture capture = new ReinforcementCapture();
                capture.Reinforcement = reinforcement;
                capture.Reinforcement.CheckNonConformities(Owner.nonConformities);
                PolyLine2D polyline = new PolyLine2D();
                Dictionary<ISegment2D, MemberPart2D> segmentParts = new Dictionary<ISegment2D, MemberPart2D>();
                // Starts at double.MaxValue so the first mid-thickness found replaces it; if no
                // segment info has mesh input, the discretizer receives double.MaxValue as its
                // element length.
                double elementLength = double.MaxValue;
                IList<SegmentInfo> segmentInfos;

                // GetSegmentInfos and the MemberSections cache are shared across calls, so both
                // are handled under PrimaryLock.
                lock (PrimaryLock)
                {
                    segmentInfos = capture.Reinforcement.GetSegmentInfos(Owner.drModel.Model);
                    foreach (SegmentInfo segmentInfo in segmentInfos)
                    {
                        MemberPart2D part = segmentInfo.Member as MemberPart2D;
                        Tuple<double, double> bounds;
                        // Thickness ranges are cached per member part in MemberSections, so each
                        // part's region is measured only once across all reinforcements.
                        if (!MemberSections.TryGetValue(part, out bounds))
                        {
                            MeshInput2D meshInput;
                            if (!Owner.MemberPartResults.TryGetValue(part, out meshInput))
                            {
                                // A part without mesh input adds nothing to elementLength, but its
                                // segment info is still used below to build the polyline.
                                continue;
                            }

                            bounds = meshInput.Region.GetThicknessRange();
                            MemberSections[part] = bounds;
                        }

                        // The mid-thickness is the target element length; for a range of 0.2 to
                        // 0.3 it is 0.25, and the smallest such value over all parts wins.
                        double middle = (bounds.Item1 + bounds.Item2) / 2d;
                        elementLength = Math.Min(elementLength, middle);
                    }
                }

                polyline.StartPoint = capture.Reinforcement.Geometry.StartPoint;
                // Maps each geometry segment to the integer that capture.SegmentIndex returns for
                // it; segmentIndices is keyed by these values.
                capture.SegmentLengths = capture.Reinforcement.Geometry.Segments.ToDictionary(segment => segment, new Func<ISegment2D, int>(capture.SegmentIndex));
                Dictionary<int, List<int>> segmentIndices = new Dictionary<int, List<int>>();
                double reinforcementLength = capture.Reinforcement.Geometry.Length;
                // Sorting by capture.SegmentForceTotal decides which of two duplicate infos
                // survives, because the pass below keeps the earlier one.
                List<SegmentInfo> sortedInfos = segmentInfos.OrderBy(new Func<SegmentInfo, double>(capture.SegmentForceTotal)).ToList();

                // Remove duplicate infos that cover the same part of the same segment
                for (int i = 0; i < sortedInfos.Count; i++)
                {
                    SegmentInfo first = sortedInfos[i];
                    // j runs from the end down to i + 1, so RemoveAt(j) never shifts an entry not
                    // yet checked. Begin and end are scaled by the full bar length, which makes
                    // the 0.0001 tolerance an absolute length.
                    for (int j = sortedInfos.Count - 1; j > i; j--)
                    {
                        SegmentInfo other = sortedInfos[j];
                        if (first.Segment == other.Segment
                            && (first.RelativeBegin * reinforcementLength).IsEqual(other.RelativeBegin * reinforcementLength, 0.0001)
                            && (first.RelativeEnd * reinforcementLength).IsEqual(other.RelativeEnd * reinforcementLength, 0.0001))
                        {
                            sortedInfos.RemoveAt(j);
                        }
                    }
                }

                foreach (SegmentInfo segmentInfo in sortedInfos)
                {
                    MemberPart2D part = segmentInfo.Member as MemberPart2D;
                    int segmentIndex = capture.SegmentLengths[segmentInfo.Segment];
                    List<int> indices;
                    if (!segmentIndices.TryGetValue(segmentIndex, out indices))
                    {
                        indices = new List<int>();
                        segmentIndices.Add(segmentIndex, indices);
                    }

                    // An info reaching its segment's end uses the original segment, added once per
                    // segment. A shorter info gets a clone ending at its own end point.
                    if (segmentInfo.RelativeEnd.IsEqual(1d, 1e-09))
                    {
                        if (!segmentParts.ContainsKey(segmentInfo.Segment))
                        {
                            indices.Add(polyline.Segments.Count);
                            polyline.Segments.Add(segmentInfo.Segment);
                            segmentParts.Add(segmentInfo.Segment, part);
                        }
                    }
                    else
                    {
                        // Only the end point of the clone is changed, so the trimmed piece keeps
                        // the segment's start. Each piece's polyline position is recorded under
                        // its geometry segment index in segmentIndices.
                        ISegment2D segment = segmentInfo.Segment.Clone() as ISegment2D;
                        segment.EndPoint = segmentInfo.EndPoint.ToPoint2D();
                        indices.Add(polyline.Segments.Count);
                        polyline.Segments.Add(segment);
                        segmentParts.Add(segment, part);
                    }
                }

                PhysicalType1DGeneral physicalType = null;
                PhysicalType1DGeneral replacedPhysicalType = null;
                IMaterialDiagramReinfSteel steelDiagram = null;
                IMaterialDiagramReinfSteel replacedSteelDiagram = null;
                lock (SecondaryLock)
                {
                    MaterialDiagram diagram;
                    // Steel diagram lookup may fail; steelDiagram then stays null and is passed on
                    // as null to the reinforcement segments.
                    if (Owner.materialDiagrams.TryGetValue(capture.Reinforcement.Material, out diagram))
                    {
                        steelDiagram = diagram as IMaterialDiagramReinfSteel;
                    }

                    MaterialIso material;
                    // Without an analysis material the method returns at once, and no nodes or
                    // elements are created for this reinforcement.
                    if (!Owner.analysisMaterials.TryGetValue(capture.Reinforcement.Material, out material))
                    {
                        return;
                    }

                    // Physical types are shared per pair of material id and bar area. A new one
                    // takes its id from beamPropertyIds and is both added to the model and
                    // registered before it is cached.
                    if (!PhysicalTypes.TryGetValue(Tuple.Create(material.Id, capture.Reinforcement.Area), out physicalType))
                    {
                        physicalType = new PhysicalType1DGeneral();
                        physicalType.Id = Owner.beamPropertyIds.GetNextId();
                        physicalType.Material = material.Id;
                        physicalType.Area = capture.Reinforcement.Area;
                        Owner.analysisModel.PhysicalTypes.Add(physicalType);
                        Owner.beamPropertyIds.Register(physicalType, physicalType.Id);
                        PhysicalTypes.Add(Tuple.Create(material.Id, capture.Reinforcement.Area), physicalType);
                    }

                    // The replacement material is resolved only when some segment info asks for
                    // it. replacedPhysicalType stays null otherwise, and elements in replaced
                    // walls then keep the original type and steel diagram.
                    if (segmentInfos.Any(DelegateCache.PointSelectors.HasMaterialReplacement))
                    {
                        DRMaterial replacement;
                        if (Owner.materialReplacements.TryGetValue(capture.Reinforcement.Material, out replacement))
                        {
                            if (Owner.materialDiagrams.TryGetValue(replacement, out diagram))
                            {
                                replacedSteelDiagram = diagram as IMaterialDiagramReinfSteel;
                            }

                            // A replacement material without an analysis material also ends the
                            // whole method, even though the original type already exists.
                            if (!Owner.analysisMaterials.TryGetValue(replacement, out material))
                            {
                                return;
                            }

                            if (!PhysicalTypes.TryGetValue(Tuple.Create(material.Id, capture.Reinforcement.Area), out replacedPhysicalType))
                            {
                                replacedPhysicalType = new PhysicalType1DGeneral();
                                replacedPhysicalType.Id = Owner.beamPropertyIds.GetNextId();
                                replacedPhysicalType.Material = material.Id;
                                replacedPhysicalType.Area = capture.Reinforcement.Area;
                                Owner.analysisModel.PhysicalTypes.Add(replacedPhysicalType);
                                Owner.beamPropertyIds.Register(replacedPhysicalType, replacedPhysicalType.Id);
                                PhysicalTypes.Add(Tuple.Create(material.Id, capture.Reinforcement.Area), replacedPhysicalType);
                            }
                        }
                    }
                }

                List<Tuple<int, int, int>> segmentRanges = new List<Tuple<int, int, int>>();
                List<Tuple<ReinforcementShapeData3D, double>> shapes = new List<Tuple<ReinforcementShapeData3D, double>>();
                // Shape data from the 3D attribute is optional. Without it, shapes and
                // segmentRanges stay empty, and no 3D reinforcement elements or shape depths are
                // produced.
                Reinforcement3DAttr attribute = (capture.Reinforcement as ModelBase).GetAttribute<Reinforcement3DAttr>();
                if ((attribute != null ? attribute.Shapes : null) != null)
                {
                    foreach (ReinforcementShapeData3D shape in attribute.Shapes)
                    {
                        shapes.Add(Tuple.Create(shape, capture.Reinforcement.ShapeFactor));
                    }

                    // Only the first shape's segment count is used. Each entry records the
                    // geometry segment index, the polyline position just before its first piece
                    // (-1 meaning the polyline start), and its last piece.
                    for (int i = 0; i < shapes[0].Item1.Polyline.Segments.Count(); i++)
                    {
                        List<int> indices = segmentIndices[i];
                        // Example: if geometry segment 1 became polyline pieces 2 and 3, the tuple
                        // is (1, 1, 3), so its range runs from the end of piece 1 to the end of
                        // piece 3.
                        segmentRanges.Add(Tuple.Create(i, indices[0] - 1, indices.Last()));
                    }
                }

                IPolygon2D discretePoints = new Polygon2D();
                IList<int> pointSegments = new List<int>();
                PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
                // Element length comes from the thinnest member part; one element is also the
                // requested count and the minimum, so each piece yields at least one element.
                discretizator.LengthOfElement = elementLength;
                discretizator.NumberOfElements = 1;
                discretizator.MinimumNumberOfElements = 1;
                discretizator.Discretize(polyline, ref discretePoints, pointSegments);

                // Group points that lie on top of each other
                Dictionary<int, List<Point>> pointGroups = new Dictionary<int, List<Point>>();
                int groupIndex = 0;
                bool nextGroup = false;
                // Consecutive points closer than 1e-05 go into one group; any other point ends up
                // alone in its own group.
                for (int i = 0; i < discretePoints.Count; i++)
                {
                    Point point = discretePoints[i];
                    if (i == discretePoints.Count - 1)
                    {
                        if (!pointGroups.ContainsKey(groupIndex))
                        {
                            pointGroups.Add(groupIndex, new List<Point> { point });
                            break;
                        }

                        pointGroups[groupIndex].Add(point);
                        break;
                    }

                    Vector step = discretePoints[i + 1] - point;
                    // While the gap to the next point is zero, the point joins the current group.
                    // The point before a real gap only opens a group if none exists, so for A, A',
                    // B (A' on A) group 0 holds just A and group 1 holds B.
                    if (step.Length.IsZero(1e-05, 1e-10))
                    {
                        nextGroup = false;
                        if (!pointGroups.ContainsKey(groupIndex))
                        {
                            pointGroups.Add(groupIndex, new List<Point> { point });
                        }
                        else
                        {
                            pointGroups[groupIndex].Add(point);
                        }
                    }
                    else
                    {
                        // Advancing groupIndex only after a real gap keeps coincident points under
                        // the same key.
                        nextGroup = true;
                        if (!pointGroups.ContainsKey(groupIndex))
                        {
                            pointGroups.Add(groupIndex, new List<Point> { point });
                        }
                    }

                    if (nextGroup)
                    {
                        groupIndex++;
                    }
                }

                // Each group is reduced to one node point, its middle entry. For an even count it
                // is the midpoint of the two middle entries, so two coincident points collapse to
                // one.
                IPolygon2D nodePoints = new Polygon2D();
                foreach (KeyValuePair<int, List<Point>> group in pointGroups)
                {
                    int count = group.Value.Count;
                    if (count > 1)
                    {
                        if (count % 2 == 0)
                        {
                            Point left = group.Value[count / 2 - 1];
                            Point right = group.Value[count / 2];
                            nodePoints.Add(new Point((left.X + right.X) / 2d, (left.Y + right.Y) / 2d));
                        }
                        else
                        {
                            nodePoints.Add(group.Value[count / 2]);
                        }
                    }
                    else
                    {
                        nodePoints.Add(group.Value.FirstOrDefault());
                    }
                }

                // For a closed polyline a leading entry for segment 0 is inserted, shifting every
                // other entry one place later.
                if (polyline.IsClosed && pointSegments.Count > 0)
                {
                    pointSegments.Insert(0, 0);
                }

                // Maps each polyline segment to the element indices that fall on it; the element
                // index is the position in pointSegments.
                IDictionary<ISegment2D, IList<int>> segmentElements = new Dictionary<ISegment2D, IList<int>>();
                for (int i = 0; i < pointSegments.Count; i++)
                {
                    ISegment2D segment = polyline.Segments[pointSegments[i]];
                    IList<int> elements;
                    if (!segmentElements.TryGetValue(segment, out elements))
                    {
                        elements = new List<int>();
                        segmentElements.Add(segment, elements);
                        // When a segment first appears after index 0, the element before it is
                        // listed too. For [0, 0, 1, 1], segment 0 gets {0, 1} and segment 1 gets
                        // {1, 2, 3}.
                        if (i > 0)
                        {
                            elements.Add(i - 1);
                        }
                    }

                    elements.Add(i);
                }

                // Bonding is switched off when the matching model group carries a distributed
                // point support, a point load or a partially loaded area attribute.
                bool createBond = true;
                lock (PrimaryLock)
                {
                    Model2DGroup modelGroup = Owner.drModel.Model.Model2DGroups.FirstOrDefault(new Func<Model2DGroup, bool>(capture.MatchesModelGroup));
                    if (modelGroup != null)
                    {
                        if (((ModelBase)modelGroup).HasAttribute<IPointSupportDistributedParam>() || ((ModelBase)modelGroup).HasAttribute<IPointLoadParam>() || ((ModelBase)modelGroup).HasAttribute<IPartiallyLoadedAreaParam>())
                        {
                            createBond = false;
                        }
                    }
                }

                IList<Tuple<Node, Vector3D>> nodeDirections = new List<Tuple<Node, Vector3D>>();
                IList<IFemElement1D> elements1D = new List<IFemElement1D>();
                Node previousNode = null;
                Node previousBondNode = null;
                // The predicates used below are instance methods of this holder, whose Index is
                // advanced by the loop itself.
                LoopIndexHolder loop = new LoopIndexHolder();
                for (loop.Index = 0; loop.Index < nodePoints.Count; loop.Index++)
                {
                    Node bondNode = null;
                    Node node = null;
                    Point nodePoint = nodePoints[loop.Index];
                    lock (SecondaryLock)
                    {
                        // Node ids come from the shared nodeCounter, so node creation must stay
                        // inside SecondaryLock.
                        node = new Node(nodePoint.X, nodePoint.Y, 0d);
                        node.Id = ++Owner.nodeCounter;
                        Owner.analysisModel.Nodes.Add(node);
                        bondNode = node;
                        // With bonding active a second node is placed at height Tolerance above
                        // the plane node and carries the truss. Otherwise bondNode is the plane
                        // node itself.
                        if (IsEnabled && createBond)
                        {
                            bondNode = new Node(nodePoint.X, nodePoint.Y, Tolerance);
                            bondNode.Id = ++Owner.nodeCounter;
                            Owner.analysisModel.Nodes.Add(bondNode);
                        }
                    }

                    if (capture.Reinforcement is IBar2D)
                    {
                        lock (PrimaryLock)
                        {
                            IBar2D bar = capture.Reinforcement as IBar2D;
                            // The first node of a bar anchored at its begin, or the last node of
                            // one anchored at its end, is recorded by its 2D point; the first
                            // reinforcement to claim a point keeps it. With a single node point,
                            // the begin check takes precedence.
                            if (loop.Index == 0 && bar.BeginType == LongReinfEndType.ContinuousBarAnchored)
                            {
                                Point start = capture.Reinforcement.Geometry.StartPoint.ToPoint();
                                if (!Owner.anchoredEndNodes.ContainsKey(start))
                                {
                                    Owner.anchoredEndNodes.Add(start, Tuple.Create(bondNode, node));
                                }
                            }
                            else if (loop.Index == nodePoints.Count - 1 && bar.EndType == LongReinfEndType.ContinuousBarAnchored)
                            {
                                Point end = capture.Reinforcement.Geometry.Segments.Last().EndPoint.ToPoint();
                                if (!Owner.anchoredEndNodes.ContainsKey(end))
                                {
                                    Owner.anchoredEndNodes.Add(end, Tuple.Create(bondNode, node));
                                }
                            }
                        }
                    }

                    if (loop.Index > 0)
                    {
                        ReinforcementBinding binding = new ReinforcementBinding();
                        FemElement1D element = null;
                        lock (SecondaryLock)
                        {
                            // The truss always links the bond nodes, so it connects the plane
                            // nodes directly only when no separate bond nodes exist.
                            element = new FemElement1D(FemElement1DType.Truss);
                            element.Id = Owner.cBushPropertySetter.GetNextId();
                            element.BeginNode = previousBondNode.Id;
                            element.EndNode = bondNode.Id;
                            element.PhysicalType = physicalType.Id;
                            element.Length = previousBondNode.DistanceTo(bondNode);
                            Owner.analysisModel.Elements1D.Add(element);
                            Owner.cBushPropertySetter.Register(element, element.Id);
                            elements1D.Add(element);
                            // FirstValue and SecondValue track the longest and shortest truss
                            // lengths produced across all calls.
                            FirstValue = Math.Max(FirstValue, element.Length);
                            SecondValue = Math.Min(SecondValue, element.Length);
                        }

                        // Directions run from the previous plane node to the current one. The
                        // first node borrows the first element's direction, so every node gets
                        // exactly one entry for CreateForceMpcs.
                        Vector3D direction = node - previousNode;
                        if (loop.Index == 1)
                        {
                            nodeDirections.Add(Tuple.Create(previousNode, direction));
                        }

                        nodeDirections.Add(Tuple.Create(node, direction));

                        ISegment2D segment = null;
                        // Threshold stays -1 when no segment matches; it otherwise holds the
                        // polyline index of the matched segment and selects the segment range
                        // below.
                        binding.Threshold = -1;
                        if (segmentElements.Any(new Func<KeyValuePair<ISegment2D, IList<int>>, bool>(loop.IsPrecedingSegment)))
                        {
                            KeyValuePair<ISegment2D, IList<int>> entry = segmentElements.First(new Func<KeyValuePair<ISegment2D, IList<int>>, bool>(loop.IsPrecedingSegmentAlt));
                            segment = entry.Key;
                            binding.Threshold = polyline.Segments.IndexOf(segment);
                        }

                        Point rangeStart = default(Point);
                        Point rangeEnd = default(Point);
                        // Without a matching range both ends stay at the default point. This only
                        // happens when segmentRanges is empty, in which case shapes is empty and
                        // the ratios below are not used.
                        Tuple<int, int, int> range = segmentRanges.Find(new Predicate<Tuple<int, int, int>>(binding.IsInLowerRange));
                        if (range != null)
                        {
                            if (range.Item2 == -1)
                            {
                                rangeStart = polyline.StartPoint.ToPoint();
                            }
                            else
                            {
                                rangeStart = polyline.Segments[range.Item2].EndPoint.ToPoint();
                            }

                            if (range.Item3 == -1)
                            {
                                rangeEnd = polyline.StartPoint.ToPoint();
                            }
                            else
                            {
                                rangeEnd = polyline.Segments[range.Item3].EndPoint.ToPoint();
                            }
                        }

                        Vector rangeVector = rangeEnd - rangeStart;
                        Vector startVector = nodePoints[loop.Index - 1] - rangeStart;
                        Vector endVector = nodePoint - rangeStart;
                        // Ratios are straight-line distances from the range start divided by the
                        // range chord. For range (0,0)-(4,0) with nodes at (1,0) and (2,0) they
                        // are 0.25 and 0.5.
                        double relativeStart = startVector.Length / rangeVector.Length;
                        double relativeEnd = endVector.Length / rangeVector.Length;
                        List<ReinfSegment> reinfSegments = new List<ReinfSegment>();
                        ILineSegment3D mainSegment = null;
                        binding.MemberPart = null;
                        if (segment != null && segmentParts.ContainsKey(segment))
                        {
                            binding.MemberPart = segmentParts[segment];
                        }

                        IMaterialDiagramConcrete concreteDiagram = null;
                        lock (PrimaryLock)
                        {
                            // The concrete diagram is the first one in the calculation case that
                            // matches the bound member part, and it may be null.
                            concreteDiagram = CalcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(new Func<IMaterialDiagramConcrete, bool>(binding.MatchesDiagramMember));
                        }

                        // Defaults to bond type 1 and a bond ratio of 0.2 when no member part is
                        // bound. A wall with a replaced material switches to bond type 0 and, when
                        // the bar's replacement was resolved, to the replaced steel diagram.
                        int bondType = 1;
                        double bondRatio = 0.2;
                        IMaterialDiagramReinfSteel elementSteelDiagram = steelDiagram;
                        if (binding.MemberPart != null)
                        {
                            Wall2D wall = binding.MemberPart as Wall2D;
                            if (wall != null)
                            {
                                if (wall.IsMaterialReplaced)
                                {
                                    if (replacedPhysicalType != null)
                                    {
                                        element.PhysicalType = replacedPhysicalType.Id;
                                        elementSteelDiagram = replacedSteelDiagram;
                                    }

                                    bondType = 0;
                                }
                            }

                            // BondRatio is taken from the member part for walls and non-walls
                            // alike, replacing the 0.2 default whenever a part is bound.
                            bondRatio = binding.MemberPart.BondRatio;
                        }

                        List<double> depths = new List<double>();
                        if (shapes.Count > 0)
                        {
                            foreach (Tuple<ReinforcementShapeData3D, double> shape in shapes)
                            {
                                IPoint3D startPoint = null;
                                IPoint3D endPoint = null;
                                // The same relative positions are applied to the shape polyline
                                // segment of the matching geometry segment, mapping the 2D element
                                // onto each 3D shape.
                                shape.Item1.Polyline.Segments[range.Item1].GetPointOnSegment(relativeStart, ref startPoint);
                                shape.Item1.Polyline.Segments[range.Item1].GetPointOnSegment(relativeEnd, ref endPoint);
                                LineSegment3D line = new LineSegment3D();
                                line.StartPoint = startPoint;
                                line.EndPoint = endPoint;
                                // The bond diameter is the shape diameter scaled by the model
                                // setup's DiameterFactor, while the plain diameter is kept as
                                // well.
                                double bondDiameter = shape.Item1.Diameter * Owner.modelSetup.DiameterFactor;
                                ReinfSegment reinfSegment = ReinfSegment.Create(line, shape.Item1.Diameter, bondDiameter, shape.Item2);
                                reinfSegment.ConcreteDiagram = concreteDiagram;
                                reinfSegment.SteelDiagram = elementSteelDiagram;
                                // A shape segment lying within 1e-06 of Y = 0 at both ends becomes
                                // the main segment; if several do, the last one wins.
                                if (startPoint.Y.IsZero(1e-06))
                                {
                                    if (endPoint.Y.IsZero(1e-06))
                                    {
                                        mainSegment = reinfSegment;
                                    }
                                }

                                // Depths are collected only for the two concreting directions
                                // along the y axis, as the mean Y of each shape segment.
                                if (Direction == DirectionOfConcreting.DOCpCy || Direction == DirectionOfConcreting.DOCmCy)
                                {
                                    depths.Add((startPoint.Y + endPoint.Y) / 2d);
                                }

                                reinfSegments.Add(reinfSegment);
                            }

                            // When no shape lies in the plane, a zero-diameter main segment is
                            // built from the two node points. It maps 2D X to 3D X and 2D Y to 3D
                            // Z, and uses -1 for the shape factor.
                            if (mainSegment == null)
                            {
                                LineSegment3D line = new LineSegment3D();
                                Point previousPoint = nodePoints[loop.Index - 1];
                                line.StartPoint = new Point3D(previousPoint.X, 0d, previousPoint.Y);
                                line.EndPoint = new Point3D(nodePoint.X, 0d, nodePoint.Y);
                                mainSegment = ReinfSegment.Create(line, 0d, 0d, -1d);
                            }

                            lock (PrimaryLock)
                            {
                                // The real reinforcement element is keyed by the truss element id;
                                // Reinforcements is shared, hence PrimaryLock.
                                RealReinforcementElement realElement = RealReinforcementElement.Create(element, mainSegment, reinfSegments, true, bondRatio);
                                Reinforcements.Add(element.Id, realElement);
                            }
                        }

                        // A single depth of zero is used whenever no depth was gathered, so
                        // CreateFemElement always receives at least one depth.
                        if (depths.Count == 0)
                        {
                            depths.Add(0d);
                        }

                        lock (SecondaryLock)
                        {
                            // The bond element joins both plane nodes and both bond nodes, and the
                            // truss id is mapped to its id in EmbeddedElements.
                            if (IsEnabled && createBond)
                            {
                                FemElement2D element2D = Owner.CreateFemElement(previousNode, node, bondNode, previousBondNode, ElementIndexMap, Direction, binding.MemberPart, segmentParts, depths, capture.Reinforcement, CalcCase);
                                Owner.analysisModel.EmbeddedElements.Add(element.Id, element2D.Id);
                                // End elements are made at the first node while handling element 1
                                // and at the last node while handling the final element. A
                                // two-node bar gets both in the same iteration.
                                if (loop.Index == 1)
                                {
                                    Owner.CreateReinforcementEnd(loop.Index, previousNode, previousBondNode, ElementIndexMap, Direction, shapes, segmentElements, segmentParts, capture.Reinforcement, nodePoints, CalcCase, Indexes);
                                }

                                if (loop.Index == nodePoints.Count - 1)
                                {
                                    Owner.CreateReinforcementEnd(loop.Index, node, bondNode, ElementIndexMap, Direction, shapes, segmentElements, segmentParts, capture.Reinforcement, nodePoints, CalcCase, Indexes);
                                }
                            }

                            // Bond type and the part, steel diagram and reinforcement are recorded
                            // for every truss element, whether or not bond elements were created.
                            Owner.analysisModel.BondTypes.Add(element.Id, bondType);
                            ReinforcementMap.Add(element.Id, Tuple.Create(binding.MemberPart, elementSteelDiagram, capture.Reinforcement));
                        }
                    }

                    previousNode = node;
                    previousBondNode = bondNode;
                }

                // Runs after all elements exist: the reinforcement's truss list is stored by its
                // id, and force constraints are built from the collected node directions.
                lock (SecondaryLock)
                {
                    Owner.analysisModel.ReinforcementElements.Add(capture.Reinforcement.Id, elements1D);
                    Owner.CreateForceMpcs(SettingsProvider, nodeDirections);
                }
            }
        }
    }
}
