using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Result values of a 3D (solid) element at one of its nodes.</summary>
	[Serializable]
	public class ResultElement3DNode
	{
		private readonly List<float> values = new List<float>();

		public ResultElement3DNode(int id)
		{
			Id = id;
		}

		/// <summary>Id of the finite element node.</summary>
		public int Id { get; set; }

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
	}
}
