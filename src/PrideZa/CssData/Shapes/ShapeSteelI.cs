using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel I" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelI : ICssShape
	{
		public static readonly Guid Id = new("b49badef-4c5c-521c-8c3a-bb2f3a775d80");

		public static string TypeName => "Steel I";

		public double Height { get; init; }
		public double Width { get; init; }
		public double FlangeThickness { get; init; }
		public double FlangeTaper { get; init; }
		public double WebThickness { get; init; }
		public double WebFlangeRadius { get; init; }
		public double EdgeRadius { get; init; }
	}
}
