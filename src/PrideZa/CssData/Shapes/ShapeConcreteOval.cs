using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Oval" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteOval : ICssShape
	{
		public static readonly Guid Id = new("d2934949-7d3a-51e9-bf0a-7c6dabfd21c8");

		public static string TypeName => "Concrete Oval";

		public double Width { get; init; }
		public double Height { get; init; }
		public double Alfa { get; init; }
	}
}
