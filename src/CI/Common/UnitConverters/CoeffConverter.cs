using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A dimensionless coefficient.</summary>
	public class CoeffConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Dimensionless;
	}
}
