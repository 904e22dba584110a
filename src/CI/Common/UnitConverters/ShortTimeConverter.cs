using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A short time, such as the time step of a fire temperature calculation.</summary>
	public class ShortTimeConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.ShortTime;
	}
}
