using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Pair Lt" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelPairLt : ICssShape
	{
		public static readonly Guid Id = new("44c1cdd6-3560-5f75-8b35-f4544ea89e04");

		public static string TypeName => "Steel Pair Lt";
	}
}
