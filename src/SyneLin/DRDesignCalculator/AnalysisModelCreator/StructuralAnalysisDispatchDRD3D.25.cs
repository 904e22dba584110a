/*
 * Turns one reinforcement into analysis-model objects. Its centreline is split into tiles of
 * length Scale, and a node is made at each tile vertex. Each pair of consecutive vertices is
 * joined by a 1D element whose physical type is shared per material and diameter. Each element
 * also gets a bond segment, a category, a member/material entry and, when the context is flagged
 * and the reinforcement's model group has no load or support attributes, a wall element. The
 * node/tangent pairs gathered along the way feed RBE3 creation at the end, and writes to shared
 * model collections and counters are made under ElementLock or NodeLock because calls may run as
 * parallel loop iterations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.EmbedmentProcessor.AnalysisModelCreator;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;


namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        private sealed partial class DispatchContext
        {
            /// <summary>
            /// Nonconformities are recorded before anything else, so they are still kept when the
            /// method later returns early because the material has no entry in
            /// reinforcementMaterials.
            /// </summary>
            internal void ProcessReinforcement(IReinforcement3D reinforcement, ParallelLoopState loopState)
            {
                MaterialDiagram md;
                MaterialIso mi_temp;
                IList<int> indexlist;

                var capture = new ReinforcementCapture();
                capture.Reinforcement = reinforcement;
                reinforcement.CheckNonConformities(Owner.nonConformities);

                PolyLine3D rebarLine = new PolyLine3D();
                Dictionary<ISegment3D, MemberPart3D> sectionSegments = new Dictionary<ISegment3D, MemberPart3D>();

                // The MaxValue start is overwritten at once, so the tile length used for
                // discretization is always Scale.
                double length = double.MaxValue;
                IList<SegmentInfo3D> newRebarSegments = null;
                length = Scale;
                newRebarSegments = reinforcement.GetSegmentInfos(Owner.model.Model3D);

                // The polyline gets every segment in order, but the segment-to-member map keeps
                // only the member part of a segment's first occurrence.
                foreach (SegmentInfo3D segmentInfo in newRebarSegments)
                {
                    MemberPart3D memberPart = segmentInfo.MemberPart;
                    ISegment3D segment = segmentInfo.Segment;
                    rebarLine.Add(segment);
                    if (!sectionSegments.ContainsKey(segment))
                    {
                        sectionSegments.Add(segment, memberPart);
                    }
                }

                PhysicalType1DGeneral physicalType = null;
                IMaterialDiagramReinfSteel mdr = null;
                // Material diagrams, reinforcement materials and the physical type cache are
                // shared across iterations, so lookup and insertion happen together under one
                // lock.
                lock (ElementLock)
                {
                    if (Owner.materialDiagrams.TryGetValue(reinforcement.Material, out md))
                    {
                        mdr = md as IMaterialDiagramReinfSteel;
                    }

                    // Without a reinforcement material there is no id to build a physical type
                    // from, so no nodes or elements are created for this reinforcement.
                    if (!Owner.reinforcementMaterials.TryGetValue(reinforcement.Material, out mi_temp))
                    {
                        return;
                    }

                    // The cache key is the material id plus the diameter. Two bars of material 7
                    // with diameter 0.012 reuse one physical type, while a 0.016 bar of the same
                    // material gets a new one with a fresh Calculator id.
                    if (!PhysicalTypeCache.TryGetValue(Tuple.Create(mi_temp.Id, reinforcement.Diameter), out physicalType))
                    {
                        physicalType = new PhysicalType1DGeneral();
                        physicalType.Id = Owner.Calculator.GetNewId();
                        physicalType.Material = mi_temp.Id;
                        physicalType.Phi = reinforcement.Diameter;
                        Owner.analysisModel.PhysicalTypes.Add(physicalType);
                        Owner.Calculator.AddObject(physicalType, physicalType.Id);
                        PhysicalTypeCache.Add(Tuple.Create(mi_temp.Id, reinforcement.Diameter), physicalType);
                    }
                }

                IPolygon3D lineElements = new Polygon3D();
                IList<int> lVI = new List<int>();

                PolyLine3DDiscretizator pld = new PolyLine3DDiscretizator();
                pld.LengthOfTile = length * 1.0;
                pld.NumberOfTiles = 1;
                pld.NumberOfTilesArc = 1;
                // After this call, lVI holds for each discretized vertex the index of the
                // rebarLine segment it belongs to, which is how it is read below.
                pld.Discretize(rebarLine, ref lineElements, lVI);

                // On a closed line the first vertex is also the end of the last segment; setting
                // its entry to 0 attributes it to the first segment.
                if (rebarLine.IsClosed)
                {
                    if (lVI.Count > 0)
                    {
                        lVI[0] = 0;
                    }
                }

                // Maps each segment to the vertex indices on it, including the vertex shared with
                // the previous segment. For example, lVI = [0,0,0,1,1] gives segment 0 → [0,1,2]
                // and segment 1 → [2,3,4].
                var s_dictIndexByS = new Dictionary<ISegment3D, IList<int>>();
                for (int k = 0; k < lVI.Count; k++)
                {
                    ISegment3D epart = rebarLine[lVI[k]];

                    if (!s_dictIndexByS.TryGetValue(epart, out indexlist))
                    {
                        indexlist = new List<int>();
                        s_dictIndexByS.Add(epart, indexlist);
                        if (k > 0)
                            indexlist.Add(k - 1);
                    }
                    indexlist.Add(k);
                }

                // isLoaded stays true when no group matches the reinforcement; only a matching
                // group with a distributed point support, point load or partially loaded area
                // attribute clears it.
                bool isLoaded = true;
                Model3DGroup ps;
                lock (NodeLock)
                {
                    ps = Owner.model.Model3D.Groups.FirstOrDefault(capture.IsReinforcementModel);
                    if (ps != null)
                    {
                        if (((ModelBase)ps).HasAttribute<IPointSupportDistributedParam>() ||
                            ((ModelBase)ps).HasAttribute<IPointLoadParam>() ||
                            ((ModelBase)ps).HasAttribute<IPartiallyLoadedAreaParam>())
                        {
                            isLoaded = false;
                        }
                    }
                }

                var lRBN = new List<Tuple<Node, Vector3D>>();
                var l_F = new List<IFemElement1D>();

                Node _rdx_prev = null;
                Node _rfrp_prev = null;

                // Each pass creates the node(s) for one vertex and, from the second vertex on, the
                // element that ends there; the previous nodes are carried in _rdx_prev and
                // _rfrp_prev.
                var segmentCount = new SegmentCountClosure();
                segmentCount.Index = 0;
                while (segmentCount.Index < lineElements.Count)
                {
                    Node _rfrp = null;
                    Node _rdx = null;
                    Point3D vertex = lineElements[segmentCount.Index];

                    lock (ElementLock)
                    {
                        _rdx = new Node(vertex.X, vertex.Y, vertex.Z);
                        _rdx.Id = ++Owner.nodeCounter;
                        Owner.analysisModel.Nodes.Add(_rdx);
                        // _rfrp is the same node as _rdx unless the context is flagged and the
                        // reinforcement is loaded. In that case a second coincident node carries
                        // the 1D element, while _rdx carries the bond segment, tangents and wall
                        // corners.
                        _rfrp = _rdx;

                        if (IsFlagged && isLoaded)
                        {
                            _rfrp = new Node(vertex.X, vertex.Y, vertex.Z);
                            _rfrp.Id = ++Owner.nodeCounter;
                            Owner.analysisModel.Nodes.Add(_rfrp);
                        }
                    }

                    if (reinforcement is IBar3D)
                    {
                        lock (NodeLock)
                        {
                            IBar3D dbar = reinforcement as IBar3D;
                            // The first vertex is stored for an equivalent-straight-length start
                            // anchorage and the last vertex for such an end anchorage. Each entry
                            // is keyed by the centreline end point, and the first reinforcement to
                            // claim a point keeps it.
                            if (segmentCount.Index == 0 && dbar.StartAnchorageType == LongReinfEndType.EquivalentStraightLength)
                            {
                                IPoint3D s_0 = reinforcement.GetRebarCentreLine3D().Segments.FirstOrDefault().StartPoint;
                                if (!Owner.equivalentAnchorageNodes.ContainsKey(s_0))
                                {
                                    Owner.equivalentAnchorageNodes.Add(s_0, Tuple.Create(_rfrp, _rdx));
                                }
                            }
                            else if (segmentCount.Index == lineElements.Count - 1 && dbar.EndAnchorageType == LongReinfEndType.EquivalentStraightLength)
                            {
                                IPoint3D e_N = reinforcement.GetRebarCentreLine3D().Segments.Last().EndPoint;
                                if (!Owner.equivalentAnchorageNodes.ContainsKey(e_N))
                                {
                                    Owner.equivalentAnchorageNodes.Add(e_N, Tuple.Create(_rfrp, _rdx));
                                }
                            }
                        }
                    }

                    // An element needs two vertices, so nothing is built at index 0.
                    if (segmentCount.Index > 0)
                    {
                        var filter = new MemberPartFilterClosure();
                        FemElement1D fe_result = null;
                        lock (ElementLock)
                        {
                            fe_result = new FemElement1D(FemElement1DType.General);
                            fe_result.Id = Owner.Assembler.GetNewId();
                            fe_result.BeginNode = _rfrp_prev.Id;
                            fe_result.EndNode = _rfrp.Id;
                            fe_result.PhysicalType = physicalType.Id;
                            // The length is measured between the _rfrp nodes, which coincide with
                            // the _rdx vertices either way.
                            fe_result.Length = GeomOperation.Distance(_rfrp_prev, _rfrp);
                            Owner.analysisModel.Elements1D.Add(fe_result);
                            Owner.Assembler.AddObject(fe_result, fe_result.Id);
                            l_F.Add(fe_result);
                            // MinBound and MaxBound track the shortest and longest element length
                            // seen over all reinforcements processed by this context.
                            MinBound = Math.Min(MinBound, fe_result.Length);
                            MaxBound = Math.Max(MaxBound, fe_result.Length);
                        }

                        Vector3D tangent = GeomOperation.Subtract(_rdx, _rdx_prev);
                        // The first element's tangent is also given to its start node. Vertices
                        // (0,0,0), (1,0,0), (1,2,0) then yield (v0,(1,0,0)), (v1,(1,0,0)) and
                        // (v2,(0,2,0)).
                        if (segmentCount.Index == 1)
                        {
                            lRBN.Add(Tuple.Create(_rdx_prev, tangent));
                        }
                        lRBN.Add(Tuple.Create(_rdx, tangent));

                        ISegment3D segm = null;
                        // Limit stays -1 when no segment is found for this vertex; otherwise it is
                        // the segment's position in rebarLine.
                        filter.Limit = -1;
                        if (s_dictIndexByS.Any(segmentCount.IsAtOrBeforeIndex))
                        {
                            var kvp = s_dictIndexByS.First(segmentCount.IsAtOrAfterIndex);
                            segm = kvp.Key;
                            filter.Limit = rebarLine.Segments.ToList().IndexOf(segm);
                        }

                        var reinfSegments = new List<ReinfSegment>();
                        ILineSegment3D lineElement = null;
                        filter.Member = null;
                        // The member stays null when no segment was found or the segment has no
                        // member part.
                        if (segm != null)
                        {
                            if (sectionSegments.ContainsKey(segm))
                            {
                                filter.Member = sectionSegments[segm];
                            }
                        }

                        IMaterialDiagramConcrete concreteDiagram = null;
                        lock (NodeLock)
                        {
                            concreteDiagram = CalcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(filter.IsMemberMaterial);
                        }

                        // Elements default to category 1 with bond factor 0.2 and the bar's steel
                        // diagram. An embedded constant swept solid switches to category 0, drops
                        // the steel diagram and takes its own embedment factor.
                        int category = 1;
                        double bondFactor = 0.2;
                        IMaterialDiagramReinfSteel steelDiagram = mdr;
                        if (filter.Member != null)
                        {
                            SweptSolid3DConstant sweptSolid = filter.Member as SweptSolid3DConstant;
                            if (sweptSolid != null && sweptSolid.IsEmbedded)
                            {
                                category = 0;
                                steelDiagram = null;
                                bondFactor = sweptSolid.EmbedmentFactor;
                            }
                        }

                        LineSegment3D xSegment = new LineSegment3D();
                        xSegment.StartPoint = _rdx_prev;
                        xSegment.EndPoint = _rdx;

                        // The bond width scales the bar area by the setup's BondWidthFactor.
                        double bondWidth = reinforcement.Area * Owner.setup.BondWidthFactor;
                        ReinfSegment seg = new ReinfSegment(xSegment, reinforcement.Area, bondWidth, reinforcement.Count);
                        seg.ConcreteDiagram = concreteDiagram;
                        seg.SteelDiagram = steelDiagram;
                        lineElement = seg;
                        reinfSegments.Add(seg);

                        lock (NodeLock)
                        {
                            // The bond element is registered under the 1D element's id; Assembler
                            // ids are fresh, so the Add does not meet a duplicate key.
                            RealReinforcementElement ew1 = new RealReinforcementElement(fe_result, lineElement, reinfSegments, true, bondFactor);
                            ReinforcementElements.Add(fe_result.Id, ew1);
                        }

                        lock (ElementLock)
                        {
                            // The wall spans the two _rdx vertices and the two _rfrp vertices of
                            // this element.
                            if (IsFlagged && isLoaded)
                            {
                                FemElement2D wallElement = Owner.CreateWallElement(_rdx_prev, _rdx, _rfrp, _rfrp_prev, ModelHelper, ConcretingDirection, filter.Member, sectionSegments, reinforcement, CalcCase, SurfaceMeshes);
                                Owner.analysisModel.ElementWalls.Add(fe_result.Id, wallElement.Id);

                                // End walls are added at the line's start on the first element and
                                // at its end on the last. With only two vertices, both fire on the
                                // same pass.
                                if (segmentCount.Index == 1)
                                {
                                    Owner.CreateEndWallElement(segmentCount.Index, _rdx_prev, _rfrp_prev, ModelHelper, s_dictIndexByS, sectionSegments, reinforcement, CalcCase, ItemIds, SurfaceMeshes);
                                }
                                if (segmentCount.Index == lineElements.Count - 1)
                                {
                                    Owner.CreateEndWallElement(segmentCount.Index, _rdx, _rfrp, ModelHelper, s_dictIndexByS, sectionSegments, reinforcement, CalcCase, ItemIds, SurfaceMeshes);
                                }
                            }

                            // Category and member/material entries are keyed by element id and
                            // exist for every element, flagged or not.
                            Owner.analysisModel.ElementCategories.Add(fe_result.Id, category);
                            MemberMaterialMap.Add(fe_result.Id, Tuple.Create(filter.Member, steelDiagram, reinforcement));
                        }
                    }

                    _rdx_prev = _rdx;
                    _rfrp_prev = _rfrp;
                    segmentCount.Index++;
                }

                lock (ElementLock)
                {
                    // The reinforcement's Id must be new here, since Dictionary.Add throws on a
                    // repeated key.
                    Owner.analysisModel.ReinforcementElements1D.Add(reinforcement.Id, l_F);
                    // RBE3 elements are built from the collected node/tangent pairs and the
                    // surface meshes, using Offset.
                    IList<IRbe3> rbe3Elements = Owner.CreateRbe3Elements(ResultSink, lRBN, SurfaceMeshes, Offset);
                }
            }
        }
    }
}
