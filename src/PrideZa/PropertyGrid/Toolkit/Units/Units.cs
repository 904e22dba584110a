using SyneLin.Common;

namespace PrideZa.PropertyGrid.Toolkit.Units
{
	/// <summary>The units values of the grid are shown in, by kind of quantity, for formatting them in messages.</summary>
	public static class Units
	{
		public static UnitData Angle { get; } = new UnitData { Type = TypeUnit.Angle };
	}
}
