using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A heat transfer coefficient.</summary>
	public class HeatTransferCoefficientConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.HeatTransferCoefficient;
	}
}
