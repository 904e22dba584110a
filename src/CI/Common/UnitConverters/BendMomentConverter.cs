using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A bending moment.</summary>
	public class BendMomentConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Moment;
	}
}
