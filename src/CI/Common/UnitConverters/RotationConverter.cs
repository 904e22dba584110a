using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A rotation (radians shown in the selected unit).</summary>
	public class RotationConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Rotation;
	}
}
