using System;

namespace CI.GraphicModel.Mesh
{
	/// <summary>
	/// A result value at a mesh node. A value given without its node (a plain number) has NodeId -1.
	/// </summary>
	public class NodeValue
	{
		public NodeValue(int nodeId, double value)
		{
			NodeId = nodeId;
			Value = value;
		}

		public int NodeId { get; set; }

		public double Value { get; set; }

		public static implicit operator double(NodeValue nodeValue) => nodeValue?.Value ?? double.NaN;

		public static implicit operator NodeValue(double value) => new NodeValue(-1, value);

		public static implicit operator NodeValue(Tuple<int, float> value) => value == null ? null : new NodeValue(value.Item1, value.Item2);
	}
}
