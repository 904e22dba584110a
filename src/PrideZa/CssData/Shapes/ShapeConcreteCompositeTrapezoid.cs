using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Trapezoid" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeTrapezoid : ICssShape
	{
		public static readonly Guid Id = new("708a87e5-a4d0-52ef-8c6e-ccd272e3318e");

		public static string TypeName => "Concrete Composite Trapezoid";
	}
}
