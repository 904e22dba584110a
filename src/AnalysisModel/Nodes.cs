using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>The nodes of a finite element model, in order, looked up by their ids.</summary>
	[Serializable]
	public class Nodes : Collection<IPoint3D>
	{
		private static int IdOf(IPoint3D point)
		{
			return point is IModelItem item ? item.Id : -1;
		}

		public bool TryGetValue(int id, out IPoint3D node)
		{
			node = this.FirstOrDefault(p => IdOf(p) == id);
			return node != null;
		}

		public bool ContainsKey(int id)
		{
			return TryGetValue(id, out _);
		}

		public IPoint3D GetPoint(int id)
		{
			TryGetValue(id, out IPoint3D node);
			return node;
		}

		public IPoint3D GetPositionInSpace(int id)
		{
			return GetPoint(id);
		}

		public void AddRange(IEnumerable<IPoint3D> nodes)
		{
			foreach (IPoint3D node in nodes)
			{
				Add(node);
			}
		}
	}
}
