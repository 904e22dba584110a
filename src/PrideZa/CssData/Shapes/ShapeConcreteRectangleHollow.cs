using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Rectangle Hollow" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteRectangleHollow : ICssShape
	{
		public static readonly Guid Id = new("efa07ba8-5fee-5ea0-bb94-058e66787a03");

		public static string TypeName => "Concrete Rectangle Hollow";

		public double Height { get; init; }
		public double Width { get; init; }
		public double ThickLeft { get; init; }
		public double ThickRight { get; init; }
		public double ThickTop { get; init; }
		public double ThickBottom { get; init; }
	}
}
