using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Rectangular Hollow" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelRectangularHollow : ICssShape
	{
		public static readonly Guid Id = new("6c367e71-c8c5-50ae-8221-01d3986f0732");

		public static string TypeName => "Steel Rectangular Hollow";

		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double InnerRadius { get; init; }
	}
}
