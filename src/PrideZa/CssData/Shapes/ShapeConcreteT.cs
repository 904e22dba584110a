using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete T" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteT : ICssShape
	{
		public static readonly Guid Id = new("a8874e0c-3960-549d-afb1-55b74ae92461");

		public static string TypeName => "Concrete T";

		public double Height { get; init; }
		public double Width { get; init; }
		public double Sh { get; init; }
		public double Th { get; init; }
	}
}
