using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Rectangle" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteRectangle : ICssShape
	{
		public static readonly Guid Id = new("0dd67a96-4f5b-5535-8266-f1a700e3c8d2");

		public static string TypeName => "Concrete Rectangle";

		public double Height { get; init; }
		public double Width { get; init; }
	}
}
