using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Result values of a 1D element at one position along it (relative position 0..1).</summary>
	[Serializable]
	public class ResultElement1DPosition
	{
		private readonly List<float> values = new List<float>();

		public ResultElement1DPosition(float relativePosition, int positionIndex)
		{
			RelativePosition = relativePosition;
			PositionIndex = positionIndex;
		}

		/// <summary>Relative position on the element, 0 at its begin and 1 at its end.</summary>
		public float RelativePosition { get; set; }

		public float Position { get => RelativePosition; set => RelativePosition = value; }

		public float Coordinate { get => RelativePosition; set => RelativePosition = value; }

		public float X { get => RelativePosition; set => RelativePosition = value; }

		public float Z { get => RelativePosition; set => RelativePosition = value; }

		/// <summary>Index of the position in the element's position list.</summary>
		public int PositionIndex { get; set; }

		public int Section { get => PositionIndex; set => PositionIndex = value; }

		public ResultRole ResultRole { get; set; } = ResultRole.Normal;

		public int PositionsValues { get => PositionIndex; set => PositionIndex = value; }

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

		/// <summary>The result components in order.</summary>
		public IList<float> Results => values;

		public float GetValue(int index)
		{
			return this[index];
		}

		public void SetValue(int index, float value)
		{
			this[index] = value;
		}

		public static ResultElement1DPosition CreateStrain(float relativePosition, int positionIndex)
		{
			return new ResultElement1DStrainPosition(relativePosition, positionIndex);
		}

		public static ResultElement1DPosition CreateStress(float relativePosition, int positionIndex)
		{
			return new ResultElement1DPosition(relativePosition, positionIndex);
		}
	}
}
