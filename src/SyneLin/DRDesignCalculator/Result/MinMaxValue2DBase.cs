using System;
using System.Windows;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Extreme result value on a 2D member part: which extreme it is, its point and the finite
	/// element and node it comes from.
	/// </summary>
	[Serializable]
	public class MinMaxValue2DBase
	{
		public MinMaxValue2DBase(MemberPart2D part, MinMax minmax, Point point, double value, double tolerance, int femElementId, int nodeId, bool isNode, int index)
		{
			Part = part;
			MinMax = minmax;
			Point = point;
			Value = value;
			Tolerance = tolerance;
			FemElementId = femElementId;
			NodeId = nodeId;
			IsNode = isNode;
			Index = index;
		}

		public MinMaxValue2DBase(MinMaxValue2DBase obj)
			: this(obj.Part, obj.MinMax, obj.Point, obj.Value, obj.Tolerance, obj.FemElementId, obj.NodeId, obj.IsNode, obj.Index)
		{
		}

		public MemberPart2D Part { get; }

		public MinMax MinMax { get; }

		public Point Point { get; }

		public double Value { get; }

		public double Tolerance { get; }

		public int FemElementId { get; }

		public int NodeId { get; }

		/// <summary>True when the value is in a node, not inside an element.</summary>
		public bool IsNode { get; }

		/// <summary>Index of the value in the result array.</summary>
		public int Index { get; }
	}
}
