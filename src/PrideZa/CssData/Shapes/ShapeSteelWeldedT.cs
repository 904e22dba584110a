using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Welded T" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelWeldedT : ICssShape
	{
		public static readonly Guid Id = new("1cf867aa-775e-5e6f-ab3b-c07fde3e3c25");

		public static string TypeName => "Steel Welded T";
	}
}
