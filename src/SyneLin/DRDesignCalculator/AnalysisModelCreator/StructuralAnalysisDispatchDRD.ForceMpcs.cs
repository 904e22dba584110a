/*
 * Turns each node-and-direction pair into RBE3 multi-point constraints. It places a short line
 * load around the node, lets the mapper spread it over nearby nodes, and scales those nodal forces
 * to a unit total. Nodes that yield constraints are removed from the caller's list, so what is
 * left there is unconstrained.
 */
using AnalysisModel;
using CI;
using CI.Geometry3D;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private IList<IMpc> CreateForceMpcs(FreeLoadMapper NodalSolver, IList<Tuple<Node, Vector3D>> nodeDirections)
		{
			IList<IMpc> iList = Enumerable.ToList(new IMpc[0]);
			// The loop walks this copy, so removing entries from nodeDirections below does not
			// shift the indices used here.
			List<Tuple<Node, Vector3D>> list = Enumerable.ToList(nodeDirections);
			int num = 0;
			while (num < list.Count)
			{
				Tuple<Node, Vector3D> tuple = list.ElementAt(num);
				Vector3D arg = tuple.Item2;
				double num2 = arg.Length();
				double num3 = 0.0;
				if (num != 0 && num != list.Count - 1)
				{
					Vector3D arg2 = list.ElementAt(num + 1).Item2;
					num3 = arg2.Length();
				}
				num2 /= 2.0;
				num3 /= 2.0;
				// The first and last entries, and an entry whose next vector has zero length, get
				// a symmetric extent equal to their own half-length.
				if (num3.IsZero(1E-06))
				{
					num3 = num2;
				}
				else
				{
					// Interior nodes use the shorter half-length on both sides. For example,
					// lengths 4 and 2 give 2 and 1, so both become 1 and cy = cz = 1/2.
					num2 = (num3 = Math.Min(num2, num3));
				}
				double cy = 1.0;
				double cz = 1.0;
				cy = (cz = 1.0 / (num2 + num3));
				Vector3D arg3 = tuple.Item2;
				Vector3D vector3D = arg3.Normalize();
				IList<FreeLoadMapper.EdgeLoad> list2;
				if (num == 0)
				{
					list2 = new List<FreeLoadMapper.EdgeLoad>
					{
						new FreeLoadMapper.EdgeLoad(new Vector3D(tuple.Item1.Coordinate.ToVector3D(), vector3D.Multiply(-num2)).ToNode(), new Vector3D(tuple.Item1.Coordinate.ToVector3D(), vector3D.Multiply(num2)).ToNode(), cy, cz)
					};
				}
				else if (num == list.Count - 1)
				{
					list2 = new List<FreeLoadMapper.EdgeLoad>
					{
						new FreeLoadMapper.EdgeLoad(new Vector3D(tuple.Item1.Coordinate.ToVector3D(), vector3D.Multiply(-num2)).ToNode(), new Vector3D(tuple.Item1.Coordinate.ToVector3D(), vector3D.Multiply(num2)).ToNode(), cy, cz)
					};
				}
				else
				{
					Vector3D arg4 = list.ElementAt(num + 1).Item2;
					Vector3D vector3D2 = arg4.Normalize();
					// Interior nodes get two segments that meet at the node, and the second one
					// follows the next entry's direction.
					list2 = new List<FreeLoadMapper.EdgeLoad>
					{
						new FreeLoadMapper.EdgeLoad(new Vector3D(tuple.Item1.Coordinate.ToVector3D(), vector3D.Multiply(-num2)).ToNode(), tuple.Item1, cy, cz),
						new FreeLoadMapper.EdgeLoad(tuple.Item1, new Vector3D(tuple.Item1.Coordinate.ToVector3D(), vector3D2.Multiply(num3)).ToNode(), cy, cz)
					};
				}
				IList<ForceInNode> forcesForNodes = NodalSolver.ComputeForces(list2, 2, 1E-05);
				if (forcesForNodes.Count > 0)
				{
					double num4 = forcesForNodes.Sum((ForceInNode k) => k.Force.Length());
					// Dividing each force by the sum of the magnitudes makes the magnitudes add up
					// to 1.
					if (!num4.IsZero() && !num4.IsZero(1E-09))
					{
						forcesForNodes.ForEach(delegate(ForceInNode k)
						{
							k.Force /= num4;
						});
						iList.AddRange(SingletonHolder1097.CreateMpcs(tuple.Item1, tuple.Item1, forcesForNodes, this.analysisModel, null, global::AnalysisModelCreator.MpcType.Rbe3));
						nodeDirections.Remove(tuple);
					}
				}
				num++;
			}
			return iList;
		}
	}
}
