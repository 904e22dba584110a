/*
 * Turns reinforcement lines and surfaces into elements of the analysis model. Each line is a list
 * of nodes, each paired with the vector from the previous node. Each node gets a unit line load
 * spread over half of its neighbouring segments, and FreeLoadMapper turns that load into nodal
 * forces. DesignBushReinforcement creates a bush element from those forces and removes handled
 * points from the caller's list, while CalculateNodeForces only returns the forces.
 * CreateFemElement builds a four-node surface-reinforcement element. Every new element takes its
 * Id from cBushPropertySetter, is registered there and is added to analysisModel.
 */
using CI;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// AnalysisModel compatibility
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Creates reinforcement bush elements in the nodes of the given line.
        /// </summary>
        private void DesignBushReinforcement(
            FreeLoadMapper nodalSolver,
            IList<Tuple<AnalysisModel.Node, Vector3D>> points,
            int index)
        {
            // The loop runs over a copy because matched points are removed from the caller's list
            // inside the loop, which would shift indexes or break iteration over the original.
            var pList = points.ToList();
            for (var i = 0; i < pList.Count; i++)
            {
                var point = pList[i];

                // Item2 is the segment reaching this node, so dist is the length of the segment
                // behind the node.
                var dist = point.Item2.Size();
                var nextDist = 0.0;
                // Endpoints leave nextDist at zero, and the check below then mirrors dist onto
                // both sides of the node.
                if (i != 0 && i != pList.Count - 1) //neither first nor last point of the line
                {
                    nextDist = pList[i + 1].Item2.Size();
                }

                dist /= 2;
                nextDist /= 2;
                if (nextDist < 0.000001)
                {
                    nextDist = dist;
                }
                else
                {
                    // Interior nodes use the shorter half-segment on both sides, so the load span
                    // is symmetric. For example, segment lengths 4 and 2 give dist = nextDist = 1.
                    dist = nextDist = Math.Min(dist, nextDist);
                }

                // The intensity is the reciprocal of the total span, so intensity times span is
                // always 1. With dist = nextDist = 1 the intensity is 0.5 over a span of 2. An
                // endpoint with segment length 4 gets 0.25 over a span of 4. A zero-length first
                // segment makes this division by zero.
                var lengthPerNode = 1.0 / (dist + nextDist);
                var mult = lengthPerNode;
                var dirVector = point.Item2.Normalized();
                var nodeForces = new List<FreeLoadMapper.EdgeLoad>();
                // Endpoints get one straight span centred on the node along the segment direction.
                // Interior nodes get two spans, one back along the incoming direction and one
                // forward along the next segment, so the load follows a bend in the line.
                if (i == 0)
                {
                    nodeForces.Add(new FreeLoadMapper.EdgeLoad(point.Item1.Add((-dirVector).Multiply(dist)),
                        point.Item1.Add(dirVector.Multiply(dist)), lengthPerNode, lengthPerNode));
                }
                else if (i == pList.Count - 1)
                {
                    nodeForces.Add(new FreeLoadMapper.EdgeLoad(point.Item1.Add((-dirVector).Multiply(dist)),
                        point.Item1.Add(dirVector.Multiply(dist)), lengthPerNode, lengthPerNode));
                }
                else
                {
                    var newDirVector = pList[i + 1].Item2.Normalized();
                    nodeForces.Add(new FreeLoadMapper.EdgeLoad(point.Item1.Add((-dirVector).Multiply(dist)),
                        point.Item1, lengthPerNode, lengthPerNode));
                    nodeForces.Add(new FreeLoadMapper.EdgeLoad(point.Item1,
                        point.Item1.Add(newDirVector.Multiply(nextDist)), mult, mult));
                }

                IList<AnalysisModel.ForceInNode> forcesInPoint =
                    nodalSolver.ComputeForces(nodeForces, 2, 0.00001);

                if (forcesInPoint.Count > 0)
                {
                    var sumFx = forcesInPoint.Sum(force => force.Fx);
                    // A bush is created only when the summed Fx differs from zero under both the
                    // default Precision tolerance and 1e-9. Otherwise the point stays in the
                    // caller's list.
                    if (!Precision.Eq(sumFx, 0.0))
                    {
                        if (!Precision.Eq(sumFx, 0.0, 1e-9))
                        {
                            forcesInPoint.ForEach(force => { force.MyYield = 1.0; });
                            var bar = new AnalysisModel.ConcreteReinforcementBushElement();
                            // The bush is tied to this one node. It stores each computed force by
                            // name, and every force first gets MyYield set to 1.
                            bar.SetNodeElementNodes(point.Item1.Name);
                            for (var j = 0; j < forcesInPoint.Count; ++j)
                            {
                                bar.SetForceInNode(forcesInPoint[j].Name, forcesInPoint[j].Value);
                            }

                            bar.Index = index;
                            bar.Id = this.cBushPropertySetter.NextId();
                            this.cBushPropertySetter.AddElement(bar, bar.Id);
                            this.analysisModel.ConcreteReinforcementBushElements.Add(bar);
                            // Removal comes after registration, so after the call the caller's
                            // list holds only the points that got no bush.
                            points.Remove(point);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates <see cref="AnalysisModel.ForceInNode"/>s for the <see cref="AnalysisModel.Node"/> of the line at the given index
        /// </summary>
        private IList<AnalysisModel.ForceInNode> CalculateNodeForces(FreeLoadMapper nodalSolver,
            IList<Tuple<AnalysisModel.Node, Vector3D>> points, int index)
        {
            // Uses the same span and intensity rules as DesignBushReinforcement, but for a single
            // index. It only returns the mapped forces and creates no element. The index must be
            // valid, and an interior index also reads points[index + 1].
            var node = points[index].Item1;
            var distance1 = points[index].Item2.Size();
            var direction = points[index].Item2.Normalized();
            var distance2 = 0.0;
            if (index != 0 && index != points.Count - 1)
            {
                distance2 = points[index + 1].Item2.Size();
            }

            distance1 /= 2;
            distance2 /= 2;
            if (distance2 < 0.000001)
            {
                distance2 = distance1;
            }
            else
            {
                distance1 = distance2 = Math.Min(distance1, distance2);
            }

            var numb = 1d / (distance1 + distance2);
            var values = new List<FreeLoadMapper.EdgeLoad>();
            if (index == 0)
            {
                values.Add(new FreeLoadMapper.EdgeLoad(node.Add((-direction).Multiply(distance1)),
                    node.Add(direction.Multiply(distance1)), numb, numb));
            }
            else if (index == points.Count - 1)
            {
                values.Add(new FreeLoadMapper.EdgeLoad(node.Add((-direction).Multiply(distance1)),
                    node.Add(direction.Multiply(distance1)), numb, numb));
            }
            else
            {
                var nextDirection = points[index + 1].Item2.Normalized();
                values.Add(new FreeLoadMapper.EdgeLoad(node.Add((-direction).Multiply(distance1)),
                    node, numb, numb));
                values.Add(new FreeLoadMapper.EdgeLoad(node,
                    node.Add(nextDirection.Multiply(distance2)), numb, numb));
            }

            return nodalSolver.ComputeForces(values, 2, 0.00001);
        }

        /// <summary>
        /// The four nodes are passed to the element in order, and the depth calculation uses node1,
        /// node2 and node4.
        /// </summary>
        private AnalysisModel.FemElement2D CreateFemElement(
          AnalysisModel.Node node1,
          AnalysisModel.Node node2,
          AnalysisModel.Node node3,
          AnalysisModel.Node node4,
          LaneBuilder elementIndexMap,
          DirectionOfConcreting directionOfConcreting,
          MemberPart2D part,
          Dictionary<ISegment2D, MemberPart2D> secondParts,
          List<double> cutUsedAreaMembers,
          IReinforcement2D reinforcement,
          IDRCalcCase drCalcCase)
        {
            var femElement = new AnalysisModel.FemElement2D();
            femElement.IsSurfaceReinforcment = true;
            femElement.SetNodeElementNodes(node1.Name);
            femElement.SetNodeElementNodes1(node2.Name);
            femElement.SetNodeElementNodes2(node3.Name);
            femElement.SetNodeElementNodes3(node4.Name);
            // Takes the first concrete material diagram whose incident member matches the
            // calculation member. This can be null when none matches, and it is passed on as is.
            var materialDiagram =
                drCalcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(x => x.IIncidentMember != null && x.IIncidentMember.Id == drCalcCase.CalculationMember.Id);
            // The ?? operator evaluates secondParts.First() only when part is null. In that case
            // an empty secondParts throws.
            double depth = TotalReinforcementDepth(node1, node2, node4, elementIndexMap, directionOfConcreting,
                part ?? secondParts.First().Value, cutUsedAreaMembers, materialDiagram);

            // With no part, both depth and reinforcement ratio use the first surface in
            // secondParts, so they stay consistent.
            if (part == null) //select the first surface in the dictionary
            {
                var kvp = secondParts.First();
                femElement.SetSurfaceReinforcementData(
                    EvaluateRho(drCalcCase, kvp.Value, depth, reinforcement));
            }
            else
            {
                femElement.SetSurfaceReinforcementData(EvaluateRho(drCalcCase, part, depth, reinforcement));
            }

            // The element takes an Id from the same counter as the bushes, so ids are unique
            // across both element kinds.
            femElement.Id = this.cBushPropertySetter.NextId();
            this.cBushPropertySetter.AddElement(femElement, femElement.Id);
            this.analysisModel.FemElement2Ds.Add(femElement);
            return femElement;
        }
    }
}
