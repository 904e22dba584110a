using System;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Strain results of a 1D element at one position.</summary>
	[Serializable]
	public class ResultElement1DStrainPosition : ResultElement1DPosition
	{
		public ResultElement1DStrainPosition(float relativePosition, int positionIndex)
			: base(relativePosition, positionIndex)
		{
		}
	}
}
