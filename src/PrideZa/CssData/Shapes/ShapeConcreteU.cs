using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete U" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteU : ICssShape
	{
		public static readonly Guid Id = new("03744681-5367-5c74-a3fe-455524c3bd24");

		public static string TypeName => "Concrete U";

		public double H { get; init; }
		public double B { get; init; }
		public double Tb { get; init; }
		public double Tl { get; init; }
		public double Tr { get; init; }
	}
}
