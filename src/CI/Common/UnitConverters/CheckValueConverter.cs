using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A check value (utilisation), shown in percent.</summary>
	public class CheckValueConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.CheckValue;
	}
}
