using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A thermal conductivity.</summary>
	public class ThermalConductivityConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.ThermalConductivity;
	}
}
