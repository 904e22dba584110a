using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A length of a section or plate dimension.</summary>
	public class PLConverter : StraightConverter
	{
		/// <summary>Always shows centimetres.</summary>
		public static readonly PLConverter centimetreConverter = new PLConverter(new UnitItem("cm", 1e2, 1));

		public static PLConverter Instance { get; } = new PLConverter();

		public PLConverter()
		{
		}

		private PLConverter(UnitItem fixedUnit) : base(fixedUnit)
		{
		}

		public static PLConverter CreateInstance() => new PLConverter();

		protected override UnitsEnum Quantity => UnitsEnum.LengthSectionMm;
	}
}
