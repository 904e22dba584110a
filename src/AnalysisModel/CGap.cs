using System;

namespace AnalysisModel
{
	/// <summary>A gap (contact) element between two nodes: it takes compression only, with the given stiffness.</summary>
	[Serializable]
	public class CGap : AnalysisElemBase, ICGap
	{
		public int Node { get; set; }

		public int NodeMain { get; set; }

		public int StartNodeID { get; set; }

		public int EndNodeID { get; set; }

		public int ShapeID { get; set; }

		public double YoungModulus { get; set; }

		public object StructElementType { get; set; }
	}
}
