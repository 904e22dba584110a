using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>An RBE2 element: rigid links from an independent node to dependent nodes.</summary>
	[Serializable]
	public class Rbe2 : AnalysisElemBase
	{
		/// <summary>The independent node the dependent nodes follow rigidly.</summary>
		public int IndependentNode { get; set; }

		public int GridNode { get { return IndependentNode; } set { IndependentNode = value; } }

		public IList<int> DependentNodes { get; set; } = new List<int>();

		public IList<int> GridNodes
		{
			get { return DependentNodes; }
		}

		public string Name { get; set; }

		public override object Clone()
		{
			var copy = (Rbe2)base.Clone();
			copy.DependentNodes = new List<int>(DependentNodes);
			return copy;
		}
	}
}
