using System.Collections.Generic;

namespace CI.GraphicModel.Mesh
{
	/// <summary>
	/// The result values of one mesh element, one a corner (node) of the element, in the order of
	/// its nodes. Setting a slot past the end adds the slots up to it.
	/// </summary>
	public class ElementValuesBase
	{
		protected readonly List<NodeValue> values;

		public ElementValuesBase() : this(0)
		{
		}

		protected ElementValuesBase(int count)
		{
			values = new List<NodeValue>(count);
			for (int i = 0; i < count; i++)
				values.Add(null);
		}

		public int Count => values.Count;

		public IReadOnlyList<NodeValue> Values => values;

		public NodeValue this[int index]
		{
			get => index < values.Count ? values[index] : null;
			set => SetValue(index, value);
		}

		public void SetValue(int index, NodeValue value)
		{
			while (values.Count <= index)
				values.Add(null);
			values[index] = value;
		}

		public void Set(int index, NodeValue value) => SetValue(index, value);
	}
}
