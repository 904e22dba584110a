using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A temperature.</summary>
	public class TemperatureConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Temperature;
	}
}
