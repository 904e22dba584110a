using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A stress.</summary>
	public class StressConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Stress;
	}
}
