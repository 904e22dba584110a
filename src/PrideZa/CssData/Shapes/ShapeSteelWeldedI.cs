using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Welded I" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelWeldedI : ICssShape
	{
		public static readonly Guid Id = new("37b2eb34-c315-509a-9418-52e6ab2e3988");

		public static string TypeName => "Steel Welded I";
	}
}
