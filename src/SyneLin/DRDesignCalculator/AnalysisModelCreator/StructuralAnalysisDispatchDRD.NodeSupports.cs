/*
 * Turns the design model's supports into hard single-point constraints in the analysis model, and
 * adds bush elements that tie a copy of a node to the original with reinforcement-based stiffness.
 * The two support walks send point supports to CreateNodes and line supports to either
 * DispatchSupportLoads or ApplyLineSupportReactions. Each constraint takes its id from the shared
 * constraintCounter. A constraint on a phased support is also filed under a stage key for its load
 * case. Bush creation advances the shared nodeCounter and registers a property, a node and an
 * element.
 */
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Common;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private void ApplySupportsToModel(IList<int> loadCases, bool addConcrete, bool addBar)
        {
            ProgressReporter.ReportProgress(wsCallback, progressInfo, GlobalVariables.ProgressCreateModelId[0], 0);
            // Created fresh for each pass and shared by every line support in that pass, so values
            // stored for one line support are visible to the later ones.
            IDictionary<object, double> distanceBetweenNodes = new Dictionary<object, double>();
            foreach (Support support in this.drModel.Supports)
            {
                // The two type checks are independent, and a support of neither type is skipped.
                if (support is PointSupport2D)
                {
                    CreateNodes(support, loadCases, addBar, addConcrete);
                }
                if (support is LineSupport2D)
                {
                    DispatchSupportLoads(support, loadCases, distanceBetweenNodes, addConcrete);
                }
            }
        }

        /// <summary>
        /// Same walk as ApplySupportsToModel, except that line supports go through
        /// ApplyLineSupportReactions.
        /// </summary>
        private void ApplySupportsToModelAlt(IList<int> loadCases, bool addConcrete, bool addBar)
        {
            IDictionary<object, double> distanceBetweenNodes = new Dictionary<object, double>();
            ProgressReporter.ReportProgress(wsCallback, progressInfo, GlobalVariables.ProgressCreateModelId[0], 0);
            foreach (Support support in this.drModel.Supports)
            {
                if (support is PointSupport2D)
                {
                    CreateNodes(support, loadCases, addBar, addConcrete);
                }
                if (support is LineSupport2D)
                {
                    ApplyLineSupportReactions(support, loadCases, distanceBetweenNodes, addConcrete);
                }
            }
        }

        /// <summary>
        /// Builds one constraint per entry of loadCases; loadCase is passed unchanged to every call
        /// and only feeds the stage key.
        /// </summary>
        private void ApplySupportToNodes(Support support, AnalysisModel.Node node, IList<int> loadCases, int loadCase, IList<SupportDirrection> directions = null)
        {
            foreach (var loadCaseValue in loadCases)
            {
                ApplySupportToNode(support, node, loadCaseValue, loadCase, directions);
            }
        }

        /// <summary>
        /// A value above -1 puts the constraint straight into the model. Otherwise it is only kept
        /// as a pair with its support in supportConstraintPairs, if that list exists.
        /// </summary>
        private void ApplySupportToNode(Support nodeSupport, AnalysisModel.Node node, int loadCaseValue, int loadCase, IList<SupportDirrection> directions = null)
        {
            AnalysisModel.SinglePointConstraint cp = new AnalysisModel.SinglePointConstraint();

            cp.SupportType = AnalysisModel.SupportType.Hard;
            cp.LoadCase = loadCaseValue;

            var spr = cp;
            // Pre-increment, so each constraint gets an id one past the last one issued.
            spr.Id = ++constraintCounter;
            cp.NodeId = node.Id;

            int concreteStage = -1;
            if (nodeSupport.PhaseId > 0)
            {
                // Packs the load case above bit 20. For example, PhaseId 3 and loadCase 2 give 3 +
                // 2097152 = 2097155, and loadCase 0 leaves the key equal to PhaseId.
                concreteStage = nodeSupport.PhaseId + (loadCase << 20);
            }
            foreach (var v in Enum.GetValues(typeof(SupportDirrection)))
            {
                var spd = (SupportDirrection)v;
                // Each direction starts rigid (1) unless the support releases it (0).
                cp.SetRigidity((int)spd, !nodeSupport.IsReleased(spd) ? 1 : 0);
            }

            if (directions != null)
            {
                foreach (SupportDirrection s in directions)
                {
                    // Listed directions are then forced free, whatever the support's own releases
                    // say.
                    cp.SetRigidity((int)s, 0);
                }
            }

            IDictionary<int, AnalysisModel.ISinglePointConstraint> dict;
            IDictionary<int, IList<AnalysisModel.ISinglePointConstraint>> edgeDict;
            IList<AnalysisModel.ISinglePointConstraint> list;
            if (loadCaseValue > -1)
            {
                // Added to the flat list whether or not it is staged.
                analysisModel.SinglePointConstraints.Add(cp);

                if (concreteStage > 0)
                {
                    if (nodeSupport is PointSupport2D)
                    {
                        if (!analysisModel.SinglePointConstraintsStage.TryGetValue(loadCaseValue, out dict))
                        {
                            dict = new Dictionary<int, AnalysisModel.ISinglePointConstraint>();
                            analysisModel.SinglePointConstraintsStage.Add(loadCaseValue, dict);
                        }
                        // A point support keeps a single constraint per stage key, so a later one
                        // with the same key replaces it.
                        dict[concreteStage] = cp;
                    }
                    else if (nodeSupport is LineSupport2D)
                    {
                        if (!analysisModel.SinglePointConstraintsEdgesStage.TryGetValue(loadCaseValue, out edgeDict))
                        {
                            edgeDict = new Dictionary<int, IList<AnalysisModel.ISinglePointConstraint>>();
                            analysisModel.SinglePointConstraintsEdgesStage.Add(loadCaseValue, edgeDict);
                        }
                        if (!edgeDict.TryGetValue(concreteStage, out list))
                        {
                            list = new List<AnalysisModel.ISinglePointConstraint>();
                            edgeDict.Add(concreteStage, list);
                        }
                        // A line support collects every node constraint of its edge under the same
                        // stage key.
                        list.Add(cp);
                    } 
                }
            }
            else if (supportConstraintPairs != null)
            {
                supportConstraintPairs.Add(Tuple.Create(nodeSupport, cp));
            }
        }

        private AnalysisModel.Node CreateBushNode(AnalysisModel.Node node, Vector dim, SyneLin.DRDesign.IReinforcement2D r)
        {
            // cross-section of reinforcement
            double Ax = ((r.BarDiameter / 2000) * (r.BarDiameter / 2000) * Math.PI) * r.DistanceBetweenBars * 10000;
            // Circular second moment πr⁴/4, scaled like Ax. For diameter 20, r = 0.01 and r⁴π/4 ≈
            // 7.854e-9 before scaling.
            double Ix = ((r.BarDiameter / 2000) * (r.BarDiameter / 2000) * (r.BarDiameter / 2000) * (r.BarDiameter / 2000) * Math.PI / 4) * r.DistanceBetweenBars * 10000;

            AnalysisModel.PBush pb = new AnalysisModel.PBush();

            // The first three stiffness slots take the area and the last three take Ix.
            pb.Set(0, Ax);
            pb.Set(1, Ax);
            pb.Set(2, Ax);

            pb.Set(3, Ix);
            pb.Set(4, Ix);
            pb.Set(5, Ix);

            // The material id is read before the property is registered with beamPropertyIds.
            pb.MatId = beamPropertyIds.GetCurrentValue();

            bool contains = beamPropertyIds.Add(pb, pb.Id);

            analysisModel.PBushes.Update(pb);

            // Copy of the original node with a new id, so the bush joins two nodes.
            AnalysisModel.Node nc = new AnalysisModel.Node(node);

            nc.Id = ++nodeCounter;
            analysisModel.Nodes.Update(nc);

            AnalysisModel.CBush cB = new AnalysisModel.CBush();

            cB.PropertyId = pb.Id;
            cB.NodeA = node.Id;
            cB.NodeB = nc.Id;
            // Orientation vector is (0, 1, 1).
            cB.Y0 = 1;
            cB.Z0 = 1;
            cB.X0 = 0;
            cB.MatId = cBushPropertySetter.GetCurrentValue();
            contains = cBushPropertySetter.Add(cB, cB.CreatePropertyConfig());

            analysisModel.StraightAttachment.Update(cB);

            // Set after the element is already registered. It uses the node, the unit Z direction
            // and the point (dim.X, dim.Y, 0).
            cB.Distance = CalculateDistance(node, new Vector3D(0, 0, 1), new Vector3D(dim.X, dim.Y, 0));

            return nc;
        }



    }
}
