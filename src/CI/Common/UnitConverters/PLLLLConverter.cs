using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A fourth power of length (second moment of area).</summary>
	public class PLLLLConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.SecondMomentOfArea;
	}
}
