using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>A length of the geometry (member lengths, bolt group dimensions).</summary>
	public class GLConverter : StraightConverter
	{
		public static GLConverter Instance { get; } = new GLConverter();

		protected override UnitsEnum Quantity => UnitsEnum.GeometryLength;
	}
}
