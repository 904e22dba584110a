using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Rect On Trapezoid Sheet Neg" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteRectOnTrapezoidSheetNeg : ICssShape
	{
		public static readonly Guid Id = new("aad52e7d-013f-5be1-bd9e-737dd298dd29");

		public static string TypeName => "Concrete Rect On Trapezoid Sheet Neg";
	}
}
