using System;

namespace AnalysisModel
{
	/// <summary>A spring element: its node (and end node), stiffness and direction.</summary>
	[Serializable]
	public class Spring : AnalysisElemBase, ISpring
	{
		public int Node { get; set; }

		public int Node0 { get { return Node; } set { Node = value; } }

		public int StartNodeID { get { return Node; } set { Node = value; } }

		public int EndNodeID { get; set; }

		public int End { get { return EndNodeID; } set { EndNodeID = value; } }

		public object Start { get; set; }

		public double Stiffness { get; set; }

		public double SpringConstant { get { return Stiffness; } set { Stiffness = value; } }

		public int AnalysisGlobalAxis { get; set; }

		public object ShapeID { get; set; }

		public object XDirection { get; set; }

		public object XAngle { get; set; }

		public object YAngle { get; set; }

		public object StructElementType { get; set; }
	}
}
