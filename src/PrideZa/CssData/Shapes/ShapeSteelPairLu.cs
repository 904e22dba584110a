using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Pair Lu" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelPairLu : ICssShape
	{
		public static readonly Guid Id = new("c578fee9-c54a-5b8e-8993-72e8967f9a72");

		public static string TypeName => "Steel Pair Lu";
	}
}
