/*
 * Ties each node in a list of node–vector pairs to the surrounding model. For each node, one or
 * two weighted point-pair segments are built around it, the FreeLoadForceCalculator turns them
 * into forces on nodes, and those forces are scaled so their absolute values sum to one.
 * CreateMpcs sizes the segments by casting rays at the given surface meshes and emits ConcreteRod
 * constraints. AddReinforcementBushes sizes them from the vector lengths and adds concrete
 * reinforcement bush elements to the model. Both methods loop over a copy and remove each handled
 * entry from the caller's list, so the entries left afterwards are the nodes that received
 * nothing.
 */
using AnalysisModel;
using AnalysisModelCreator;
using CI;
using CI.Geometry3D;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Returns the constraints built for every node whose normalized forces sum to a non-zero
        /// value. minimalEdgeLenForCreateMpc sets the default half length and weight on each side
        /// of a node.
        /// </summary>
        private IList<IMpc> CreateMpcs(FreeLoadForceCalculator NodalSolver, IList<Tuple<Node, Vector3D>> nodeNormal, IEnumerable<ISurfaceMesh> planes, double minimalEdgeLenForCreateMpc)
        {
            double leCn_m2 = minimalEdgeLenForCreateMpc;
            double ratio1 = 1;
            double ratio2 = 1;
            Vector3D vector = default;
            IList<IMpc> mpcs = new List<IMpc>();
            // The loop walks this copy so that removing entries from nodeNormal further down does
            // not shift the index.
            List<Tuple<Node, Vector3D>> nodeNormalList = nodeNormal.ToList();
            IPoint3D intersection = null;
            for (int i = 0; i < nodeNormalList.Count; i++)
            {
                Tuple<Node, Vector3D> nn = nodeNormalList[i];
                Tuple<Node, Vector3D> nn2 = null;
                // Only middle nodes need the next entry; the first and last nodes use their own
                // normal alone.
                if (i > 0)
                {
                    if ((i != nodeNormalList.Count - 1))
                    {
                        nn2 = nodeNormalList[i + 1];
                    }
                }

                // The defaults are half an edge on each side with weight 1/edge. For example, edge
                // 0.2 gives L1 = L2 = 0.1 and weights of 5.
                double L1 = leCn_m2 / 2;
                double L2 = leCn_m2 / 2;
                ratio1 = ratio2 = 1 / leCn_m2;
                IList<FreeLoadForceCalculator.PointPairValue> forces = new List<FreeLoadForceCalculator.PointPairValue>();
                IList<FreeLoadForceCalculator.PointValue> displacements = new List<FreeLoadForceCalculator.PointValue>();
                {
                    if (i == 0)
                    {
                        vector = nn.Item2.Normalized();
                    }
                    else if ((i == nodeNormalList.Count - 1)) // last
                    {
                        vector = nn.Item2.Normalized();
                    }
                    else
                    {
                        // For a middle node the direction bisects its own normal and the next
                        // node's normal, so (1,0,0) and (0,1,0) give about (0.707,0.707,0).
                        Vector3D vector3d1 = nn.Item2.Normalized();
                        Vector3D vector3d2 = nn2.Item2.Normalized();
                        Vector3D vAdd = vector3d1 + vector3d2;
                        vector = vAdd.Normalized();
                    }

                    // These are only fallbacks. The surface hits found below replace both points
                    // unless a ray hits nothing or the node is skipped first.
                    IPoint3D intersectionP12 = nn.Item1 + -vector * L1;
                    IPoint3D intersectionP22 = nn.Item1 + vector * L2;

                    // The cast runs backwards along the direction. intersection is shared by both
                    // casts and all nodes through ref, and it is read only when a cast reports a
                    // hit.
                    bool tr = planes.IntersectionPoint(nn.Item1, -vector, true, ref intersection, 1e-05);
                    if (tr)
                    {
                        Vector3D vdistance = intersection - nn.Item1;
                        double distance = vdistance.Length();
                        if (MathHelper.AreEqualRel(distance, L1, 1e-05))
                        {
                            // If a hit lies at exactly the half edge length, only this node is
                            // skipped.
                            continue;
                        }

                        // A hit at any other distance, nearer or farther, replaces the default
                        // half length and end point on that side.
                        L1 = distance;
                        intersectionP12 = intersection;
                    }

                    bool tr2 = planes.IntersectionPoint(nn.Item1, vector, true, ref intersection, 1e-05);
                    if (tr2)
                    {
                        Vector3D vdistance2 = intersection - nn.Item1;
                        double distance2 = vdistance2.Length();
                        if (MathHelper.AreEqualRel(distance2, L2, 1e-05))
                        {
                            continue;
                        }

                        L2 = distance2;
                        intersectionP22 = intersection;
                    }

                    // A hit at the node itself would leave a zero-length segment, so the node gets
                    // a prescribed unit displacement instead of forces.
                    if (intersectionP12.IsEqual(nn.Item1, 1e-05) || intersectionP22.IsEqual(nn.Item1, 1e-05))
                    {
                        displacements.Add(new FreeLoadForceCalculator.PointValue(nn.Item1, 1));
                    }
                    else
                    {
                        // Equal sides share the weight 1/(L1+L2), for example 1/(0.1+0.1) = 5.
                        if (MathHelper.AreEqual(L1, L2, 1e-6))
                        {
                            ratio1 = ratio2 = 1 / (L1 + L2);
                        }
                        else if (MathHelper.IsGreater(L1, L2, 1e-6))
                        {
                            // When one side is more than twice the other, it is capped at twice
                            // the shorter side and gets no weight. For example, L1=3 and L2=1
                            // become L1=2, ratio1=0 and ratio2=2/3.
                            if (MathHelper.IsGreater(L1, L2 * 2, 1e-6))
                            {
                                L1 = L2 * 2;
                                ratio1 = 0;
                                ratio2 = 2 / (L1 + L2);
                            }
                            else
                            {
                                // ratio lies in (0,1] and reaches 1 when L1 = 2·L2. For example,
                                // L1=3 and L2=2 give mean 2.5, dif 0.5, div 5/6 and ratio 0.6, so
                                // the longer side's weight falls to 0.6/edge and the shorter
                                // side's weight rises to 1/(0.6·edge).
                                double dif = L1 - (L1 + L2) / 2;
                                double div = (L1 + L2) / 6;
                                double ratio = dif / div;
                                ratio1 *= ratio;
                                ratio2 /= ratio;
                            }
                        }
                        else
                        {
                            // This mirrors the branch above with the roles of the two sides
                            // swapped.
                            if (MathHelper.IsGreater(L2, L1 * 2, 1e-6))
                            {
                                L2 = L1 * 2;
                                ratio2 = 0;
                                ratio1 = 2 / (L1 + L2);
                            }
                            else
                            {
                                double dif = L2 - (L1 + L2) / 2;
                                double div = (L1 + L2) / 6;
                                double ratio = dif / div;

                                ratio2 *= ratio;
                                ratio1 /= ratio;
                            }
                        }

                        // Each pair carries the same weight at both of its ends: the first pair
                        // runs from the backward point to the node, and the second from the node
                        // to the forward point.
                        forces.Add(new FreeLoadForceCalculator.PointPairValue(intersectionP12, nn.Item1, ratio1, ratio1));
                        forces.Add(new FreeLoadForceCalculator.PointPairValue(nn.Item1, intersectionP22, ratio2, ratio2));
                    }


                    // A null or empty result skips the node, which then stays in nodeNormal.
                    IList<ForceInNode> forceInNodes = NodalSolver.GetForces(displacements, forces, 2, 1e-05);
                    if (forceInNodes == null || forceInNodes.Count() <= 0)
                    {
                        continue;
                    }

                    // Both zero tests must fail before the forces are divided by their absolute
                    // sum. This avoids dividing by zero and makes the weights' magnitudes total 1.
                    double forceSum = forceInNodes.Sum(inNode => Math.Abs(inNode.ForceFi));
                    if (!NLibrary.IsZero(forceSum))
                    {
                        if (!MathHelper.IsZero(forceSum, 1e-9))
                        {
                            forceInNodes.ForEach(f => f.ForceFi /= forceSum);
                            // The node is passed as both node arguments, and the handled entry is
                            // then dropped from the caller's list.
                            mpcs.AddRange(MpcCreator.CreateMpcList(nn.Item1, nn.Item1, forceInNodes, analysisModel, null, MpcType.ConcreteRod));
                            nodeNormal.Remove(nn);
                        }
                    }
                }
            }

            return mpcs;
        }

        /// <summary>
        /// Here the length of each Item2 vector, not a ray hit, sets how far the segments reach
        /// from the node.
        /// </summary>
        private void AddReinforcementBushes(FreeLoadForceCalculator NodalSolver, IList<Tuple<Node, Vector3D>> nodeNormal, int concreteStateId)
        {
            List<Tuple<Node, Vector3D>> nodeNormalList = nodeNormal.ToList();
            for (int i = 0; i < nodeNormalList.Count; ++i)
            {
                Tuple<Node, Vector3D> nn = nodeNormalList[i];
                double L1, L2;
                Vector3D vector = nn.Item2;
                // L2 stays 0 for the first and last nodes; a middle node takes the length of the
                // next vector.
                L1 = vector.Length();
                L2 = 0;
                if (i != 0)
                {
                    if (i != nodeNormalList.Count - 1)
                    {
                        vector = nodeNormalList[i + 1].Item2;
                        L2 = vector.Length();
                    }
                }

                L1 = L1 / 2;
                L2 = L2 / 2;
                // When L2 is zero, both sides use half the node's own length. Otherwise both sides
                // take the average. For example, lengths 4 and 2 halve to 2 and 1, giving L1 = L2
                // = 1.5.
                if (MathHelper.IsZero(L2, 1e-6))
                {
                    L2 = L1;
                }
                else
                {
                    L1 = L2 = MathHelper.Average(L1, L2);
                }

                double ratio1 = 1;
                double ratio2 = 1;
                // With L1 = L2 = 1.5 each weight is 1/3.
                ratio1 = ratio2 = 1 / (L1 + L2);
                vector = nn.Item2;
                Vector3D vectorN = vector.Normalized();

                IList<FreeLoadForceCalculator.PointPairValue> forces = new List<FreeLoadForceCalculator.PointPairValue>();
                // End nodes get one pair centred on the node along its own direction. A middle
                // node gets two pairs: one backwards along its own direction and one forwards
                // along the next node's direction.
                if (i == 0)
                {
                    forces.Add(new FreeLoadForceCalculator.PointPairValue(nn.Item1 + -vectorN * L1, nn.Item1 + vectorN * L1, ratio1, ratio1));
                }
                else if (i == nodeNormalList.Count - 1)
                {
                    forces.Add(new FreeLoadForceCalculator.PointPairValue(nn.Item1 + -vectorN * L1, nn.Item1 + vectorN * L1, ratio1, ratio1));
                }
                else
                {
                    vector = nodeNormalList[i + 1].Item2;
                    Vector3D vectorN1 = vector.Normalized();

                    forces.Add(new FreeLoadForceCalculator.PointPairValue(nn.Item1 + -vectorN * L1, nn.Item1, ratio1, ratio1));
                    forces.Add(new FreeLoadForceCalculator.PointPairValue(nn.Item1, nn.Item1 + vectorN1 * L2, ratio2, ratio2));
                }

                // No prescribed displacements are passed here, only the segment forces.
                IList<ForceInNode> forceInNodes = NodalSolver.GetForces(forces, 2, 1e-05);
                if (forceInNodes.Count() <= 0)
                {
                    continue;
                }

                double forceSum = forceInNodes.Sum(inNode => Math.Abs(inNode.ForceFi));
                if (!NLibrary.IsZero(forceSum))
                {
                    if (!MathHelper.IsZero(forceSum, 1e-9))
                    {
                        // Each node's normalized force becomes its weight in a bush keyed by the
                        // centre node's id.
                        forceInNodes.ForEach(f => f.ForceFi /= forceSum);
                        ConcreteReinforcementBushElement bush = AnalysisModelTypeCreator.ConcreteReinforcementBushElement();
                        bush.BushId = nn.Item1.Id;
                        foreach (var f in forceInNodes)
                        {
                            bush.Add(f.NodeFi, f.ForceFi);
                        }

                        bush.Cs = concreteStateId;
                        bush.Material = Assembler.GetConcreteMaterial();
                        // The bush's properties are recomputed from the concrete material before
                        // the bush joins the model's bush collection.
                        bool tr = Assembler.ReCalcBushFromConcreteMat(bush, bush.Material);
                        analysisModel.ConcreteReinforcementBushes.Add(bush);
                        // The handled entry leaves the caller's list, so only the nodes without a
                        // bush remain in it.
                        bool a = nodeNormal.Remove(nn);
                    }
                }
            }
        }
    }
}
