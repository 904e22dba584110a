using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A rotational stiffness (moment per radian).</summary>
	public class STIF_FG_AngleConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.RotationalStiffness;
	}
}
