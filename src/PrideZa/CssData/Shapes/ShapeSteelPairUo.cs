using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Pair Uo" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelPairUo : ICssShape
	{
		public static readonly Guid Id = new("1fe3b4c9-1519-58b5-8a9b-f6f3a570d2d0");

		public static string TypeName => "Steel Pair Uo";
	}
}
