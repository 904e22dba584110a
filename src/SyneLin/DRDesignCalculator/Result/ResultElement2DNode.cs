using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Result values of a 2D element at one of its nodes.</summary>
	[Serializable]
	public class ResultElement2DNode
	{
		private readonly List<float> values = new List<float>();

		public ResultElement2DNode(int id)
		{
			Id = id;
		}

		/// <summary>Id of the finite element node.</summary>
		public int Id { get; set; }

		public int ID { get => Id; set => Id = value; }

		public int NodeNo { get => Id; set => Id = value; }

		public int NodeId { get => Id; set => Id = value; }

		public int NodeNumber { get => Id; set => Id = value; }

		public int Index { get => Id; set => Id = value; }

		public int Position { get => Id; set => Id = value; }

		public int Node2DId { get => Id; set => Id = value; }

		public int ElementVertexId { get => Id; set => Id = value; }

		public bool IsNode { get; set; }

		public float GetStress(int index)
		{
			return this[index];
		}

		public float GetResultValue2D(int index)
		{
			return this[index];
		}

		public void SetResultValue2DTo(int index, double value)
		{
			this[index] = (float)value;
		}

		public ResultElement2DNode Clone()
		{
			var copy = new ResultElement2DNode(Id) { IsNode = IsNode };
			copy.values.AddRange(values);
			return copy;
		}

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
	}
}
