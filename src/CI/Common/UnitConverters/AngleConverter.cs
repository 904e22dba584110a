using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>An angle (radians shown in the selected unit).</summary>
	public class AngleConverter : StraightConverter
	{
		public static AngleConverter Instance { get; } = new AngleConverter();

		protected override UnitsEnum Quantity => UnitsEnum.Angle;
	}
}
