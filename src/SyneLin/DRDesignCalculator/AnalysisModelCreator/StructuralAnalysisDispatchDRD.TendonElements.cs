/*
 * Builds analysis elements for a tendon and adds them to the analysis model: a four-node 2D FEM
 * element, and a two-node concrete-reinforcement bond element that also carries nodal forces at
 * its start and end. Both methods follow the same steps. Each picks a concrete diagram from the
 * calc case and averages a concrete factor over three nodes. It then fills the element's members
 * through AddBondElement, applies the rule order and runs TryCorrectFemMember. If no main member
 * part is given, the first entry of the member-part dictionary is used instead, so that dictionary
 * must then be non-empty or First throws.
 */
using AnalysisModel;
using AnalysisModelCreator;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.WsBasicTypes;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Node slots 0 to 3 take node11, node31, node22 and node32 in that order, but the concrete
		/// factor is averaged over node11, node31 and node32 only.
		/// </summary>
		private FemElement2D CreateFemElement(Node node11, Node node31, Node node22, Node node32, LaneBuilder laneBuilder, DirectionOfConcreting directionOfConcreting, MemberPart2D memberPart2DMain, Dictionary<ISegment2D, MemberPart2D> memberPart, List<double> rebarDistances, ITendon2D tendon, IDRCalcCase rCase, double memberLength, double widthBase, bool parallelCS)
		{
			FemElementContext context = new FemElementContext();
			context.Member = memberPart2DMain;
			var fem = new FemElement2D();
			fem.IsActive = true;
			fem.SetNodeAt(0, node11.Id);
			fem.SetNodeAt(1, node31.Id);
			fem.SetNodeAt(2, node22.Id);
			fem.SetNodeAt(3, node32.Id);
			// If no concrete diagram matches the member, material is null and is passed on as
			// null.
			var material = rCase.AnalysisMaterialList.OfType<IMaterialDiagramConcrete>().FirstOrDefault(context.MatchesMemberDiagram);
			Node nodeA = node11;
			Node nodeB = node31;
			Node nodeC = node32;
			LaneBuilder diagRebar = laneBuilder;
			DirectionOfConcreting directionOfConcreting2 = directionOfConcreting;
			MemberPart2D memberPart2D = memberPart2DMain;
			if (memberPart2DMain == null)
			{
				KeyValuePair<ISegment2D, MemberPart2D> keyValuePair = memberPart.First<KeyValuePair<ISegment2D, MemberPart2D>>();
				memberPart2D = keyValuePair.Value;
			}
			var ratioConc = this.CalculateAverageConcreteFactor(nodeA, nodeB, nodeC, diagRebar, directionOfConcreting2, memberPart2D, rebarDistances, material);
			if (memberPart2DMain != null)
			{
				fem.FillMembers(this.AddBondElement(rCase, memberPart2DMain, ratioConc, tendon, memberLength, widthBase, parallelCS));
			}
			else
			{
				FemElement2D result = fem;
				IDRCalcCase rCase2 = rCase;
				KeyValuePair<ISegment2D, MemberPart2D> keyValuePair = memberPart.First<KeyValuePair<ISegment2D, MemberPart2D>>();
				result.FillMembers(this.AddBondElement(rCase2, keyValuePair.Value, ratioConc, tendon, memberLength, widthBase, parallelCS));
			}
			// Rule order and correction run only after FillMembers, because the correction reads
			// member 0, which FillMembers has just set.
			fem.FillRuleOrder(this.cBushPropertySetter.FemRuleOrderOfRebarPointNumbers());
			bool tryCorrect = this.cBushPropertySetter.TryCorrectFemMember(fem, fem.GetMemberAt(0));
			// The element is registered in the model's FemElements, and the same instance is also
			// returned to the caller.
			this.analysisModel.FemElements.Add(fem);
			return fem;
		}

		private ConcreteReinforcementBondElement CreateBondElement(Node node11, Node node1, Node node21, Node node2, LaneBuilder laneBuilder, DirectionOfConcreting directionOfConcreting, MemberPart2D memberPart2DMain, Dictionary<ISegment2D, MemberPart2D> memberPart, List<double> rebarDistances, ITendon2D tendon, IDRCalcCase rCase, FreeLoadMapper nodalSolver, IList<Tuple<Node, Vector3D>> nodeList, double memberLength, double widthBase, bool parallelCS)
		{
			// The context's start and end nodes, node1 and node11, pick the matching entries in
			// nodeList; the element itself is wired to node21 and node2.
			BondElementContext context = new BondElementContext();
			context.Member = memberPart2DMain;
			context.StartNode = node1;
			context.EndNode = node11;
			var fem2D = new ConcreteReinforcementBondElement();
			fem2D.SetNodeAt(0, node21.Id);
			fem2D.SetNodeAt(1, node2.Id);
			var material = rCase.AnalysisMaterialList.OfType<IMaterialDiagramConcrete>().FirstOrDefault(context.MatchesMemberConcreteDiagram);
			Tuple<Node, Vector3D> tuple = nodeList.FirstOrDefault(context.IsNodeAtStart);
			int num = nodeList.IndexOf(tuple);
			IList<ForceInNode> nodeResults = this.CalculateNodeForces(nodalSolver, nodeList, num);
			// The divisor is the sum of absolute axial forces, so forces of 3 and -5 give 8.
			context.ForceDivisor = nodeResults.Sum(f => Math.Abs(f.FN));
			// Start forces are added only when the divisor is a number above 1E-09, so that
			// all-zero or NaN results add nothing.
			if (!context.ForceDivisor.IsNaN() && !context.ForceDivisor.IsLessOrEqual(1E-09))
			{
				nodeResults.ForEach(context.DistributeForceToNode);
				foreach (ForceInNode force in nodeResults)
				{
					fem2D.AddStartForce(force.Node, force.Value);
				}
			}
			Tuple<Node, Vector3D> tuple2 = nodeList.FirstOrDefault(context.IsNodeAtEnd);
			num = nodeList.IndexOf(tuple2);
			nodeResults = this.CalculateNodeForces(nodalSolver, nodeList, num);
			context.ForceDivisor = nodeResults.Sum(f => Math.Abs(f.FN));
			// The end side repeats the start steps but spreads the forces with SpreadForceToNode
			// and records them as end forces.
			if (!context.ForceDivisor.IsNaN())
			{
				if (!context.ForceDivisor.IsLessOrEqual(1E-09))
				{
					nodeResults.ForEach(context.SpreadForceToNode);
					foreach (ForceInNode force in nodeResults)
					{
						fem2D.AddEndForce(force.Node, force.Value);
					}
				}
			}
			// node3 is interpolated from node2's coordinates and direction and serves as the third
			// point for the concrete factor.
			Node node3 = Node.GetInterpolatedNode(node2.Coordinates, node2.Direction, Tolerance);
			Node node4 = node2;
			Node node5 = node21;
			LaneBuilder diagRebar = laneBuilder;
			DirectionOfConcreting directionOfConcreting2 = directionOfConcreting;
			MemberPart2D memberPart2D = memberPart2DMain;
			if (memberPart2DMain == null)
			{
				KeyValuePair<ISegment2D, MemberPart2D> keyValuePair = memberPart.First<KeyValuePair<ISegment2D, MemberPart2D>>();
				memberPart2D = keyValuePair.Value;
			}
			var ratioConc = this.CalculateAverageConcreteFactor(node4, node5, node3, diagRebar, directionOfConcreting2, memberPart2D, rebarDistances, material);
			if (memberPart2DMain != null)
			{
				fem2D.FillMembers(this.AddBondElement(rCase, memberPart2DMain, ratioConc, tendon, memberLength, widthBase, parallelCS));
			}
			else
			{
				ConcreteReinforcementBondElement result = fem2D;
				IDRCalcCase rCase2 = rCase;
				KeyValuePair<ISegment2D, MemberPart2D> keyValuePair = memberPart.First<KeyValuePair<ISegment2D, MemberPart2D>>();
				result.FillMembers(this.AddBondElement(rCase2, keyValuePair.Value, ratioConc, tendon, memberLength, widthBase, parallelCS));
			}
			fem2D.FillRuleOrder(this.cBushPropertySetter.FemRuleOrderOfRebarPointNumbers());
			bool tryCorrect = this.cBushPropertySetter.TryCorrectFemMember(fem2D, fem2D.GetMemberAt(0));
			// Bond elements go to ConcreteReinforceElements, not FemElements.
			this.analysisModel.ConcreteReinforceElements.Add(fem2D);
			return fem2D;
		}
	}
}
