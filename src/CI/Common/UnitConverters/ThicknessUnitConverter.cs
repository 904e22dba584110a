using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A plate or weld thickness.</summary>
	public class ThicknessUnitConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Millimeter;
	}
}
