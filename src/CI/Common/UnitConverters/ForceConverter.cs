using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A force.</summary>
	public class ForceConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Force;
	}
}
