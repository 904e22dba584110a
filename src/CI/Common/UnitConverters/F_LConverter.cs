using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A force per length.</summary>
	public class F_LConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.ForcePerLength;
	}
}
