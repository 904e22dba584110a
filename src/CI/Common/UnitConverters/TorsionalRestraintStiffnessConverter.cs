using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A torsional restraint stiffness (moment per rotation).</summary>
	public class TorsionalRestraintStiffnessConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.RotationalStiffness;
	}
}
