using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A mass per volume.</summary>
	public class MassToVolumeConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.Density;
	}
}
