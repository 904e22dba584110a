using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Rect On Trapezoid Sheet" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteRectOnTrapezoidSheet : ICssShape
	{
		public static readonly Guid Id = new("7b0a18a6-c310-53e7-bb6c-3bc0ca1c5eeb");

		public static string TypeName => "Concrete Rect On Trapezoid Sheet";
	}
}
