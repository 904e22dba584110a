/*
 * Creates extra support nodes for the analysis model. Each supported node is copied under a fresh
 * id taken from a shared ref counter, and the copy is joined to the original by springs of
 * stiffness 1E+15 in every SupportDirrection. Per-direction flags for those springs come from the
 * support's HasDirection. The obsolete ApplyNodalForces also maps a unit point load through a
 * FreeLoadMapper and builds an Rbe3Advanced element with the copy as master and weighted slaves.
 * Both methods append copies to newNodesToMesh, so callers must pass the same counter across calls
 * to keep ids unique.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using SyneLin.DRDesign;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;
using Node = AnalysisModel.Node;
using Support = SyneLin.DRDesign.Support;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		private void AddPointSupportNodes(PointSupport3D pointSupport, IDictionary<Support, IList<Node>> nodesWithSupports, ref List<Node> newNodesToMesh, ref int numberOfNodesSingleSupport)
		{
			// A null or empty map returns at once, leaving the counter and newNodesToMesh
			// unchanged. Otherwise an entry for pointSupport is expected, because the indexer is
			// used directly.
			if (nodesWithSupports == null || !nodesWithSupports.Any())
			{
				return;
			}
			IEnumerator<Node> enumerator3 = nodesWithSupports[pointSupport].GetEnumerator();
			try
			{
				while (enumerator3.MoveNext())
				{
					Node current3 = enumerator3.Current;
					Node node = current3.Duplicate();
					// Pre-increment means a counter of 10 gives this copy id 11 and leaves 11 in
					// the counter for the next node or call.
					node.SetId(++numberOfNodesSingleSupport);
					IDictionary<SupportDirrection, double> dictionary = new Dictionary<SupportDirrection, double>();
					foreach (SupportDirrection dir in typeof(SupportDirrection).GetEnumValues())
					{
						// Every direction gets the same stiffness, and the flag map built next is
						// passed alongside it.
						dictionary[dir] = 1E+15;
					}
					IDictionary<SupportDirrection, bool> dictionary2 = new Dictionary<SupportDirrection, bool>();
					foreach (SupportDirrection direction in typeof(SupportDirrection).GetEnumValues())
					{
						dictionary2[direction] = pointSupport.HasDirection(direction);
					}
					// The copy's id is passed first and the original node's id second.
					IList<int> nodesAtSupport = CreateSupportSprings(dictionary2, node.GetId(), current3.GetId(), dictionary);
					newNodesToMesh.Add(node);
				}
			}
			finally
			{
				if (enumerator3 != null)
				{
					enumerator3.Dispose();
				}
			}
		}
		[System.Obsolete]
		private void ApplyNodalForces(FreeLoadMapper nodalSolver, IList<Node> includedNodesWithSupport, Matrix44 globalToObjectCs, Support support, ref List<Node> newNodesToMesh, ref List<Node> newNodes, ref List<int> nodesAtSupport, ref int numberOfNodesSingleSupport)
		{
			IEnumerator<Node> enumerator3 = includedNodesWithSupport.GetEnumerator();
			try
			{
				while (enumerator3.MoveNext())
				{
					Node current3 = enumerator3.Current;
					// The unit load is placed at the node's position in the object coordinate
					// system given by globalToObjectCs.
					var localCoord = globalToObjectCs.Transform(current3);
					FreeLoadMapper.PointLoad helperSegment2 = new FreeLoadMapper.PointLoad(localCoord, 1.0);
					Node node = current3.Duplicate();
					IList<ForceInNode> obj = nodalSolver.ComputeForces(helperSegment2, 2, 1E-05);
					// Skipped when the unit load maps to no node, so no link element is
					// built and the counter is not advanced.
					if (obj.Count == 0)
					{
						continue;
					}
					// This ForceX total is the divisor for the slave weights below.
					double diam2 = obj.Sum((ForceInNode w) => w.ForceX);
					Node node2 = node;
					int num = ++numberOfNodesSingleSupport;
					node2.SetId(num);
					IDictionary<SupportDirrection, double> stiffness = new Dictionary<SupportDirrection, double>();
					IEnumerator enumerator2 = typeof(SupportDirrection).GetEnumValues().GetEnumerator();
					try
					{
						while (enumerator2.MoveNext())
						{
							SupportDirrection supPlusMin = (SupportDirrection)enumerator2.Current;
							stiffness[supPlusMin] = 1E+15;
						}
					}
					finally
					{
						IDisposable disposable = enumerator2 as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
					IDictionary<SupportDirrection, bool> isFree = new Dictionary<SupportDirrection, bool>();
					enumerator2 = typeof(SupportDirrection).GetEnumValues().GetEnumerator();
					try
					{
						while (enumerator2.MoveNext())
						{
							SupportDirrection direction = (SupportDirrection)enumerator2.Current;
							isFree[direction] = support.HasDirection(direction);
						}
					}
					finally
					{
						IDisposable disposable2 = enumerator2 as IDisposable;
						if (disposable2 != null)
						{
							disposable2.Dispose();
						}
					}
					// These springs are built the same way as in AddPointSupportNodes, using flags
					// from the given support.
					IList<int> nodesAtSupport2 = CreateSupportSprings(isFree, node.GetId(), current3.GetId(), stiffness);
					newNodesToMesh.Add(node);
					IRbe3Advanced item = new Rbe3Advanced();
					item.AddMaster(node.GetId());
					item.DOF = ResourceStringTable.ReadString(12372);
					item.Mass = Assembler.ZeroMass();
					bool flag = Assembler.TryGetRbe3Advanced(item as AnalysisElemBase, item.IdMaster);
					IEnumerator<ForceInNode> enumerator = obj.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							ForceInNode currentForceNode = enumerator.Current;
							if (currentForceNode.IsAbove(1E-05))
							{
								// Each slave weight is its share of the total. For example, forces
								// 0.25 and 0.75 give weights 0.25 and 0.75 out of 1.0. Forces that
								// IsAbove(1E-05) rejects get no slave.
								item.AddSlave(currentForceNode.GetId(), currentForceNode.ForceX / diam2, ResourceStringTable.ReadString(12372));
							}
						}
					}
					finally
					{
						if (enumerator != null)
						{
							enumerator.Dispose();
						}
					}
					// The RBE is stored only once per master id, and only if it has slaves. The
					// copy is already in newNodesToMesh either way, but the original node reaches
					// newNodes only together with a stored RBE.
					if (!nodesAtSupport.Contains(node.GetId()))
					{
						if (item.Slaves.Count > 0)
						{
							analysisModel.RBEs.Add(item);
							newNodes.Add(current3);
						}
						nodesAtSupport.Add(node.GetId());
					}
				}
			}
			finally
			{
				if (enumerator3 != null)
				{
					enumerator3.Dispose();
				}
			}
		}
	}
}
