using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Gives the results at the finite element nodes (displacements) of one result type, per node id.</summary>
	public class ResultNodeReader
	{
		public enum ResultType
		{
			Displacements,
		}

		private readonly Dictionary<int, List<ResultNode>> results = new Dictionary<int, List<ResultNode>>();

		public ResultNodeReader(ResultType type)
		{
			Type = type;
		}

		public ResultType Type { get; }

		/// <summary>Stores one result at its node.</summary>
		public void Add(ResultNode result)
		{
			List<ResultNode> list;
			if (!results.TryGetValue(result.NodeId, out list))
			{
				list = new List<ResultNode>();
				results.Add(result.NodeId, list);
			}
			list.Add(result);
		}

		/// <summary>All results at the node, one per result case; empty when it has none.</summary>
		public IList<ResultNode> GetResults(int nodeId)
		{
			List<ResultNode> list;
			return results.TryGetValue(nodeId, out list) ? list : new List<ResultNode>();
		}

		public IList<ResultNode> GetResults(IPoint3D node)
		{
			return GetResults(((IModelItem)node).Id);
		}

		public IList<ResultNode> GetNodeResults(int nodeId)
		{
			return GetResults(nodeId);
		}
	}
}
