using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A mass per length, such as the weight of a beam.</summary>
	public class UnitWeightConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.UnitWeight;
	}
}
