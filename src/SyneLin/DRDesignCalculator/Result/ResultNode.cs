using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results (e.g. displacements) at one finite element node for one result case.</summary>
	[Serializable]
	public class ResultNode
	{
		private readonly List<float> values = new List<float>();

		public ResultNode(int nodeId, int id)
		{
			NodeId = nodeId;
			Id = id;
		}

		public int NodeId { get; set; }

		public int Node => NodeId;

		public int NDR => NodeId;

		/// <summary>True when the node belongs to a 3D (solid) part of the model.</summary>
		public bool Is3D { get; set; }

		/// <summary>Id of the result case (load case, combination or increment) the results belong to.</summary>
		public int Id { get; set; }

		/// <summary>
		/// The flag the 2D result presenter keys a result by beside its node id (a result of a shell node
		/// and one of a polygon vertex can share an id); set by whoever reads the result.
		/// </summary>
		public bool LoadCase { get; set; }

		public int Increment => Id;

		public int Stage { get; set; }

		public int SteelContribution { get; set; }

		/// <summary>Result component; setting one beyond the count adds zero components before it.</summary>
		public float this[int index]
		{
			get { return values[index]; }
			set
			{
				while (values.Count <= index)
					values.Add(0f);
				values[index] = value;
			}
		}

		public int Count => values.Count;

		/// <summary>The result components (degrees of freedom) in order.</summary>
		public IList<float> R => values;

		public float GetDoFValue(int index)
		{
			return this[index];
		}

		public float GetValue(int index)
		{
			return this[index];
		}

		/// <summary>Further named data of the result (e.g. "NodeNumber").</summary>
		public IDictionary<string, object> DataElement { get; } = new Dictionary<string, object>();
	}
}
