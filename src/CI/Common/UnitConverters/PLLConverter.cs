using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A length along a member or plate.</summary>
	public class PLLConverter : StraightConverter
	{
		public static PLLConverter CreateInstance() => new PLLConverter();

		protected override UnitsEnum Quantity => UnitsEnum.Length;
	}
}
