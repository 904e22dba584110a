using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A specific heat.</summary>
	public class SpecificHeatConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.SpecificHeat;
	}
}
