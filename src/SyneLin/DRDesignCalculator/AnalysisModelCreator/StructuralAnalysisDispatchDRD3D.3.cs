/*
 * Builds helper parts of the analysis model from the shared fields `analysisModel`, `model`,
 * `points`, `nodeCache`, `cellCache` and `elementCounter`. It finds 1D elements by node tag and
 * gathers the distinct point-load positions of a calculation case into `points`. It ties each
 * bearing plate node to nearby nodes with weighted RBE3-style links. It turns cached cells into 2D
 * surface elements, and the list `CreateShellElements` returns has the type `LinkCellsToElements`
 * takes to bind those elements to solids through a node-to-solid map.
 */
using Singletons;
using AnalysisModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignCalculator.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using SyneLin.DRDesign.Loads;
using System.Threading.Tasks;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Returns the first 1D element that the filter's `IsTrussOrCable` accepts with `TypeCode`
        /// set to `id`, or null when none does.
        /// </summary>
        private IFemElement1D FindElement1D(int id)
        {
            Element1DTypeFilter filter = new Element1DTypeFilter();
            filter.TypeCode = id;
            return analysisModel.Elements1D.FirstOrDefault(filter.IsTrussOrCable);
        }

        /// <summary>
        /// Tries the nodes in list order and returns the element for the first tag that matches, or
        /// null for an empty list or no match.
        /// </summary>
        private IFemElement1D FindElement1D(List<Node> nodes)
        {
            foreach (var node in nodes)
            {
                var bar = FindElement1D(node.Tag);
                if (bar != null)
                    return bar;
            }

            return null;
        }

        /// <summary>
        /// Only non-zero point impulses add their start point; other impulse types are ignored.
        /// </summary>
        private void CollectPointLoadNodes(IEnumerable<LoadImpulse3D> loadImpulse3Ds)
        {
            foreach (var impulse in loadImpulse3Ds.OfType<PointLoadImpulse3D>())
            {
                if (!impulse.IsZero())
                    points.Add(impulse.Start.AsPoint3D());
            }
        }

        private void PrepareCalculationPoints(IDRCalcCase3D drLoadCase)
        {
            // Clearing first keeps positions from an earlier case out of this one.
            points.Clear();

            if (drLoadCase.PrestressedLoads().Any())
            {
                CollectPointLoadNodes(drLoadCase.PrestressedLoads());
            }

            if (drLoadCase.SelfWeightLoads().Any())
            {
                CollectPointLoadNodes(drLoadCase.SelfWeightLoads());
            }

            if (drLoadCase.PointLoadImpulses().Any())
            {
                CollectPointLoadNodes(drLoadCase.PointLoadImpulses());
            }

            // unique nodes
            HashSet<IPoint3D> uniqueLoadsSet = new HashSet<IPoint3D>(points, new PointComparer(1e-5));
            // Merges positions with the tolerance comparer, so near-duplicate load points from
            // different load groups count once.
            points = uniqueLoadsSet.ToList();
        }

        private void ApplyBearingPlateLinks(IList<int> list)
        {
            // Reference node ids already linked; a node hit by several plates gets only its first
            // link added to `analysisModel.Links`, although every link built is still registered
            // with `Assembler`.
            List<int> masters = new List<int>();
            foreach (MemberPart memberPart in model.Members.GetMemberPartsRecursively())
            {
                BearingPlate3D bearingPlate = memberPart as BearingPlate3D;
                if (bearingPlate != null)
                {
                    BearingPlateContext context = new BearingPlateContext();
                    context.BearingId = bearingPlate.ParentId;
                    // Replaces the loop's plate with the plate whose id is this plate's
                    // `ParentId`; its first mesh and the nearest part's descriptor locate the
                    // solid surface below.
                    bearingPlate = model.Members.GetMemberPartsRecursively().FirstOrDefault(context.IsBearingPlateWithId) as BearingPlate3D;
                    List<ISurfaceMesh> bearingPlateMeshes = bearingPlate.Mesh as List<ISurfaceMesh>;
                    context.Descriptor = FindNearestPart(bearingPlateMeshes.FirstOrDefault(), model, default(DRModel3DHelper.TypeOfSelection));
                    ISurfaceMesh surfaceMesh = (model.Members.GetMemberPartsRecursively().FirstOrDefault(context.IsSolidWithDescriptor) as Solid3D).Mesh.FirstOrDefault(context.IsSurfaceWithDescriptor);

                    Matrix44 transform;
                    // Supplies the mapper that spreads a load over the surface and the transform
                    // into the mapper's frame.
                    FreeLoadMapper mapper = DispatchAnalysis(surfaceMesh, out transform, default(DRModel3DHelper.TypeOfSelection), default(ActivationState));

                    // Takes the plate's cached nodes for part 0 in the default activation state.
                    IDictionary<int, Node> nodes = nodeCache[new Tuple<int, int, ActivationState>(bearingPlate.Tag, 0, default(ActivationState))];
                    foreach (KeyValuePair<int, Node> entry in nodes)
                    {
                        var pointLoad = new FreeLoadMapper.PointLoad(transform.TransformPoint(entry.Value), 1d);
                        var influences = mapper.ComputeForces(pointLoad, 2, 1e-5);
                        // A unit load that lands on a single node gets no link; only loads spread
                        // over several nodes are tied.
                        if (influences.Count > 1)
                        {
                            // Weights are influences divided by their sum, so influences 0.3 and
                            // 0.1 give weights 0.75 and 0.25; influences below 1e-5 are then
                            // dropped, so kept weights can total slightly under 1.
                            var sumForcesInBar = influences.Sum(s => s.InfluenceValue);

                            IRbe3Advanced rbe3Advanced = new Rbe3Advanced();
                            rbe3Advanced.ReferenceNode = entry.Key;
                            rbe3Advanced.Name = ResourceStringTable.ReadString(12372);
                            rbe3Advanced.SetTag(Assembler.GetNextId());
                            Assembler.Register(rbe3Advanced as AnalysisElemBase, rbe3Advanced.Tag);

                            foreach (var influence in influences)
                            {
                                if (influence.IsNonZero(1e-5))
                                {
                                    rbe3Advanced.AddSlave(influence.Node, influence.InfluenceValue / sumForcesInBar, ResourceStringTable.ReadString(12372));
                                }
                            }
                            if (!masters.Contains(entry.Key))
                            {
                                analysisModel.Links.Add(rbe3Advanced);
                                masters.Add(entry.Key);
                            }
                        }
                    }
                    // The mapper is disposed once per plate after all its nodes are processed.
                    mapper.Dispose();
                }
            }
        }

        private void LinkCellsToElements(IList<IFemElement2D> surfaceMeshElements)
        {
            // With no surface elements or no solids, `SolidLinks` is left as it was.
            if (surfaceMeshElements.Count > 0)
            {
                if (analysisModel.Elements3D.Count > 0)
                {
                    ConnectivityCache cache = new ConnectivityCache();
                    cache.ParentOf = new ConcurrentBag<AnalysisElemBase>();
                    cache.Children = new ConcurrentDictionary<int, List<int>>();

                    // Builds a map from node id to the tags of the solids using it, e.g. node 7
                    // shared by solids 3 and 5 maps to [3, 5]; this loop is sequential, so
                    // appending to the plain list is not contended.
                    foreach (var solid3d in analysisModel.Elements3D)
                    {
                        foreach (var nodeId in solid3d.NodeIds)
                        {
                            var list = new List<int>() { solid3d.Tag };
                            if (!cache.Children.TryAdd(nodeId, list))
                            {
                                cache.Children[nodeId].Add(solid3d.Tag);
                            }
                        }
                    }

                    // Binding runs in parallel and collects into a concurrent bag, so the order of
                    // `SolidLinks` is not fixed.
                    Parallel.ForEach(surfaceMeshElements, cache.BindElementToTendon);
                    analysisModel.SolidLinks = cache.ParentOf.ToList();
                }
            }
        }

        private IList<IFemElement2D> CreateShellElements()
        {
            // New tags continue after the highest existing 2D tag: with a maximum of 120 the first
            // new element gets 121, and with no elements it gets 1.
            int currId = analysisModel.Elements2D.Any() ? analysisModel.Elements2D.Max(s => s.Tag) : 0;
            elementCounter = currId;

            List<IFemElement2D> surfaceMeshElements = new List<IFemElement2D>();
            foreach (KeyValuePair<Tuple<int, int, ActivationState>, IList<Cell>> entry in cellCache)
            {
                int memberId = entry.Key.Item1;
                int partId = entry.Key.Item2;
                IList<Cell> value = entry.Value;

                IDictionary<int, IList<IFemElement2D>> memberElements;
                // Member and part buckets are created on first use, so cells of a new member or
                // part still get a home.
                if (!analysisModel.Elements2DByMember.TryGetValue(memberId, out memberElements))
                {
                    memberElements = new Dictionary<int, IList<IFemElement2D>>();
                    analysisModel.Elements2DByMember.Add(memberId, memberElements);
                }

                IList<IFemElement2D> partElements;
                if (!memberElements.TryGetValue(partId, out partElements))
                {
                    partElements = new List<IFemElement2D>();
                    memberElements.Add(partId, partElements);
                }

                foreach (var c in value)
                {
                    IFemElement2D e = new SurfaceMeshElement();
                    e.SetTag(++elementCounter);
                    // Only the first three cell nodes are used, placed into node slots 3, 4 and 1
                    // in that order.
                    e.SetNode3(c.Nodes[0]);
                    e.SetNode4(c.Nodes[1]);
                    e.SetNode1(c.Nodes[2]);
                    e.IsRelevantForMagnitude = false;
                    partElements.Add(e);
                    surfaceMeshElements.Add(e);
                    analysisModel.Elements2D.Add(e);
                }
            }
            // `ShellElements` holds only the elements made by this call, replacing any earlier
            // list.
            analysisModel.ShellElements = surfaceMeshElements;
            return surfaceMeshElements;
        }
    }
}
