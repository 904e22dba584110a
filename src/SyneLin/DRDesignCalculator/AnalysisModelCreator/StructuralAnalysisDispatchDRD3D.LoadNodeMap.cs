/*
 * Builds, for each surface mesh of solids, bearing plates, distributed point supports and line
 * supports, the set of mesh nodes that lie on that surface, keyed by owner id, surface id and
 * activation state. SelectCellsWithNodes then takes a map of that shape and, for each key, keeps
 * the triangular cells whose corners all fall in that surface's node set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Collects the mesh nodes lying on the surfaces of member parts and supports
		/// </summary>
		/// <returns>data or null</returns>
		private IDictionary<Tuple<int, int, ActivationState>, IDictionary<int, Node>> BuildLoadNodeMap(IDictionary<int, Node> nodeById, IDRModel3D cs)
		{
			// With no member parts the method returns null at once, so supports are not examined
			// either.
			if (cs.GetModel3Ds().GetModel3Parts().Count == 0)
			{
				return null;
			}

			Dictionary<Tuple<int, int, ActivationState>, IDictionary<int, Node>> dictionary = new Dictionary<Tuple<int, int, ActivationState>, IDictionary<int, Node>>();
			IEnumerable<MemberPart> model = cs.GetModel3Ds().GetModel3Parts();
			foreach (MemberPart item in model)
			{
				int num = item.Id;
				if (item is Solid3D item2)
				{
					IEnumerable<ISurfaceMesh> surfaceMesh = item2.SurfaceMeshes;
					foreach (ISurfaceMesh item3 in surfaceMesh)
					{
						IDictionary<int, Node> value = FilterNodesOnSurface(nodeById, item3, num);
						// Dictionary.Add throws if the same part id and surface id pair occurs
						// twice.
						dictionary.Add(new Tuple<int, int, ActivationState>(num, item3.Id, ActivationState.Inactive), value);
					}
				}
				else
				{
					// Parts that are neither Solid3D nor BearingPlate3D contribute no entries.
					if (!(item is BearingPlate3D item4))
					{
						continue;
					}
					IEnumerable<ISurfaceMesh> surfaceMesh2 = item4.SurfaceMeshes;
					foreach (ISurfaceMesh item5 in surfaceMesh2)
					{
						IDictionary<int, Node> value2 = FilterNodesOnSurface(nodeById, item5, num);
						dictionary.Add(new Tuple<int, int, ActivationState>(num, item5.Id, ActivationState.Inactive), value2);
					}
				}
			}
			IEnumerable<Support> supports = cs.GetModel3Ds().GetSupports();
			foreach (Support item6 in supports)
			{
				int num2 = item6.Id;
				if (item6 is DistributedPointSupport3D pointSupport)
				{
					IEnumerable<ISurfaceMesh> surfaceMesh3 = pointSupport.SurfaceMeshes;
					foreach (ISurfaceMesh item7 in surfaceMesh3)
					{
						IDictionary<int, Node> value3 = FilterNodesOnSurface(nodeById, item7, num2);
						// Supports are keyed Active and parts Inactive, so equal ids from a part
						// and a support still give distinct keys.
						dictionary.Add(new Tuple<int, int, ActivationState>(num2, item7.Id, ActivationState.Active), value3);
					}
				}
				// This test is separate from the point-support test rather than an else branch.
				if (item6 is LineSupport3D lineSupport)
				{
					IEnumerable<ISurfaceMesh> surfaceMesh4 = lineSupport.SurfaceMeshes;
					foreach (ISurfaceMesh item8 in surfaceMesh4)
					{
						IDictionary<int, Node> value4 = FilterNodesOnSurface(nodeById, item8, num2);
						dictionary.Add(new Tuple<int, int, ActivationState>(num2, item8.Id, ActivationState.Active), value4);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Selects the triangular cells whose nodes all belong to the given surface
		/// </summary>
		/// <returns>data or null</returns>
		private IDictionary<Tuple<int, int, ActivationState>, IList<Cell>> SelectCellsWithNodes(IDictionary<Tuple<int, int, ActivationState>, IDictionary<int, Node>> nodesbyPart, IList<Cell> cellsByPart)
		{
			// Either empty input yields null rather than an empty map.
			if (nodesbyPart.Count == 0)
			{
				return null;
			}
			if (cellsByPart.Count == 0)
			{
				return null;
			}

			Dictionary<Tuple<int, int, ActivationState>, IList<Cell>> dictionary = new Dictionary<Tuple<int, int, ActivationState>, IList<Cell>>();
			foreach (KeyValuePair<Tuple<int, int, ActivationState>, IDictionary<int, Node>> item in nodesbyPart)
			{
				IDictionary<int, Node> value = item.Value;
				// Each surface scans every cell, and a cell is kept only if it has exactly three
				// node ids, all present in that surface's nodes. For example, a cell with nodes 4,
				// 7 and 9 is kept only when all three ids are keys in the map.
				List<Cell> list = cellsByPart.Where((Cell y) => y.GetEdgeData().Length == 3 && value.ContainsKey(y.GetEdgeData()[0]) && value.ContainsKey(y.GetEdgeData()[1]) && value.ContainsKey(y.GetEdgeData()[2])).ToList();
				// Tuples compare by value, so this copy matches the input key.
				dictionary.Add(new Tuple<int, int, ActivationState>(item.Key.Item1, item.Key.Item2, item.Key.Item3), list);
			}
			return dictionary;
		}
	}
}
