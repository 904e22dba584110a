using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A third power of length (section modulus).</summary>
	public class PLLLConverter : StraightConverter
	{
		protected override UnitsEnum Quantity => UnitsEnum.SectionModulus;
	}
}
