/*
 * Turns the member's 2D parts into analysis-model nodes, shell properties and finite elements,
 * then scales concrete nonlinearity and dispatches load cases. CreateAnalysisElements asks
 * BuildAnalysisNodes for one mesh input per member part and, for each part with a known isotropic
 * material, adds its missing nodes, a new Pshell and any anchorage elements to the shared
 * analysisModel. It takes ids from beamPropertyIds and cBushPropertySetter and finally resets
 * nodeCounter to the highest node id. ApplyConcreteNonlinearity uses the axial forces from that
 * step to set a scale on every concrete material.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AnalysisModel;
    using CI;
    using SyneLin.DRDesign;
    using SyneLin.DRDesign.Nonconformity.Issues;

    using Singletons;

    public partial class StructuralAnalysisDispatchDRD
    {
        private void CreateAnalysisElements(
            double q,
            out IDictionary<MemberPart2D, double> axialForces,
            out IDictionary<MemberPart2D, int> nodeIds,
            int firstNodeId,
            bool createRegions,
            bool isAnchorage)
        {
            // A command-line argument that matches this enum value's name, in any letter case,
            // forces the anchorage path whatever the caller passed.
            if (Environment.GetCommandLineArgs().Contains(SyneLin.DRDesign.RebarSlipType.RebarPull_Out_GeneratedBehaviour1.ToString(), StringComparer.OrdinalIgnoreCase))
            {
                isAnchorage = true;
            }

            IDictionary<MemberPart2D, MeshInput2D> polygons = this.BuildAnalysisNodes(q, this.drModel.Member, out axialForces, firstNodeId, createRegions);
            // A null mesh is recorded as a topology issue against the member before the exception
            // is thrown, so the issue survives the failure.
            if (polygons == null)
            {
                nodeIds = null;
                this.nonConformities.Add(typeof(IssueMesherTopologyError), this.drModel.Member);
                throw new InvalidOperationException("Polygons can not be generated.");
            }

            nodeIds = new Dictionary<MemberPart2D, int>();
            foreach (var polygon in polygons)
            {
                // The id-to-node dictionary is rebuilt for every part so that nodes added by
                // earlier parts count as present. ToDictionary throws if two nodes share an id.
                var pointMap = new PointMapFilter();
                pointMap.pointsById = this.analysisModel.Nodes.ToDictionary(n => n.Id, n => n);
                // Nodes are added before the material check, so a part without a matching material
                // still contributes its points.
                this.analysisModel.Nodes.AddRange(polygon.Value.Points.Where(pointMap.IsPointMissing));

                var reductionFactor = new Pshell();
                reductionFactor.Pid = this.beamPropertyIds.NextId();

                // Parts whose material has no MaterialIso entry get no Pshell and no elements, and
                // they are left out of MemberPartResults.
                if (this.materialIsoByMaterial.TryGetValue(polygon.Key.Material, out MaterialIso material))
                {
                    reductionFactor.Mid = material.Id;
                    reductionFactor.Mid2 = material.Id;

                    double t = polygon.Key.Thickness;
                    // A bearing plate takes its thickness from an attached DRDRegion3D when one is
                    // present, and otherwise keeps the part's own thickness.
                    if (polygon.Key is BearingPlate2D bearingPlate)
                    {
                        DRDRegion3D region3d = bearingPlate.GetAttribute<DRDRegion3D>();
                        if (region3d != null)
                        {
                            t = region3d.Thickness;
                        }
                    }

                    reductionFactor.T = t;
                    reductionFactor.Cm = 1.0;
                    reductionFactor.Cb = 0.8333;

                    this.analysisModel.Pshells.Add(reductionFactor);

                    bool nodeIdsConsistent = this.beamPropertyIds.Register(reductionFactor, reductionFactor.Pid);

                    // Only wall parts go into the nodeIds output, and the value stored is the
                    // shell property id rather than a node id.
                    if (polygon.Key is Wall2D)
                    {
                        nodeIds.Add(polygon.Key, reductionFactor.Pid);
                    }

                    // With anchorage on and polygon elements present, only those polygon elements
                    // are added. Otherwise any 2D elements are added, followed by any polygon
                    // elements, which also become the model's anchor element list. Every element
                    // gets a fresh id from cBushPropertySetter and points at this part's Pshell.
                    if (isAnchorage && polygon.Value.AnchorageIFemElementPolys != null)
                    {
                        foreach (IFemElement2DPoly item in polygon.Value.AnchorageIFemElementPolys.IFemElements)
                        {
                            item.Id = this.cBushPropertySetter.NextId();
                            item.Pid = reductionFactor.Pid;

                            this.analysisModel.FemElementsPoly.Add(item);
                            bool nodeIdsConsistent2 = this.cBushPropertySetter.Register(item as AnalysisElemBase, item.Id);
                        }

                        this.analysisModel.PolyElementsByMember.Add(polygon.Key.Id, polygon.Value.AnchorageIFemElementPolys.IFemElements.ToList());
                    }
                    else if (polygon.Value.AnchorageFemElementPolys != null)
                    {
                        foreach (IFemElement2D item in polygon.Value.AnchorageFemElementPolys)
                        {
                            item.Id = this.cBushPropertySetter.NextId();
                            item.Pid = reductionFactor.Pid;

                            this.analysisModel.FemElements2D.Add(item);
                            bool nodeIdsConsistent2 = this.cBushPropertySetter.Register(item as AnalysisElemBase, item.Id);
                        }

                        this.analysisModel.ElementsByMember.Add(polygon.Key.Id, polygon.Value.AnchorageFemElementPolys);
                        if (polygon.Value.AnchorageIFemElementPolys != null)
                        {
                            var elements = new List<IAnalysisElemBase>();
                            foreach (IFemElement2DPoly item in polygon.Value.AnchorageIFemElementPolys.IFemElements)
                            {
                                item.Id = this.cBushPropertySetter.NextId();
                                item.Pid = reductionFactor.Pid;

                                this.analysisModel.FemElementsPoly.Add(item);
                                bool nodeIdsConsistent2 = this.cBushPropertySetter.Register(item as AnalysisElemBase, item.Id);
                                elements.Add(item);
                            }

                            this.analysisModel.SetListOfAnchorElements(elements);
                            this.analysisModel.PolyElementsByMember.Add(polygon.Key.Id, polygon.Value.AnchorageIFemElementPolys.IFemElements.ToList());
                        }
                    }

                    this.MemberPartResults.Add(polygon);
                }
            }

            // Lets later node creation continue after the highest existing id. An empty model
            // gives 0.
            this.nodeCounter = this.analysisModel.Nodes.Count > 0 ? this.analysisModel.Nodes.Max(n => n.Id) : 0;
        }

        private void ApplyConcreteNonlinearity(IDictionary<MemberPart2D, double> axialForces)
        {
            var scaler = new ConcreteNonlinearityScaler();
            double maxValue;
            // With no axial forces, 0.1 is used as the reference value.
            if (axialForces == null || axialForces.Count <= 0)
            {
                maxValue = 0.1;
            }
            else
            {
                maxValue = axialForces.Values.Max();
            }

            double factor = maxValue;
            double length = this.modelSetup.CharacteristicLength;
            // Clamps the characteristic length between the min and max ratios times the largest
            // axial force. With a length of 2, ratios 0.5 and 3, and a force of 10, the length
            // becomes max(2, 5) = 5, then min(5, 30) = 5, so the scale is 2.5. The max bound is
            // applied last, so it wins if the bounds cross.
            length = Math.Max(length, this.modelSetup.MinCharacteristicLengthRatio * factor);
            length = Math.Min(length, this.modelSetup.MaxCharacteristicLengthRatio * factor);
            scaler.scale = length / 2d;
            this.analysisModel.ConcreteMaterials.ForEach(scaler.ApplyConcreteNonlinearity);
        }

        private void ProcessCalcCase(IDRCalcCase2D calcCase)
        {
            this.DispatchLoadImpulses(calcCase.LoadImpulses);
        }

        /// <summary>
        /// Cases are dispatched in list order, one DispatchLoadImpulses call each.
        /// </summary>
        private void ProcessCalcCases(IList<IDRCalcCase2D> calcCases)
        {
            foreach (var calcCase in calcCases)
            {
                this.ProcessCalcCase(calcCase);
            }
        }
    }
}
