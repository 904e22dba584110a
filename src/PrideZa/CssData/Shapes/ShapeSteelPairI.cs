using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Pair I" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelPairI : ICssShape
	{
		public static readonly Guid Id = new("b675b56d-e1cb-5bd7-8f23-71ee36b32873");

		public static string TypeName => "Steel Pair I";
	}
}
