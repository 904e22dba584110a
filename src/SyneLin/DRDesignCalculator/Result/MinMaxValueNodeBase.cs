using System;
using System.Windows;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Extreme result value in a node of a 2D member part.</summary>
	[Serializable]
	public class MinMaxValueNodeBase
	{
		public MinMaxValueNodeBase(MemberPart2D part, MinMax minmax, Point point, double value, double tolerance, int nodeId, bool isNode, int index)
		{
			Part = part;
			MinMax = minmax;
			Point = point;
			Value = value;
			Tolerance = tolerance;
			NodeId = nodeId;
			IsNode = isNode;
			Index = index;
		}

		public MinMaxValueNodeBase(MinMaxValueNodeBase obj)
			: this(obj.Part, obj.MinMax, obj.Point, obj.Value, obj.Tolerance, obj.NodeId, obj.IsNode, obj.Index)
		{
		}

		public MemberPart2D Part { get; }

		public MinMax MinMax { get; }

		public Point Point { get; }

		public double Value { get; }

		public double Tolerance { get; }

		public int NodeId { get; }

		public bool IsNode { get; }

		public int Index { get; }
	}
}
