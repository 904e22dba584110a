using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>An area (the PL, PLL, PLLL and PLLLL converters go by power of length).</summary>
	public class PLLConverter : StraightConverter
	{
		public static PLLConverter Instance { get; } = new PLLConverter();

		public static PLLConverter CreateInstance() => new PLLConverter();

		protected override UnitsEnum Quantity => UnitsEnum.Area;
	}
}
