using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Trapezoid" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTrapezoid : ICssShape
	{
		public static readonly Guid Id = new("83807972-6958-585e-adfa-a515ebdb7ac8");

		public static string TypeName => "Concrete Trapezoid";
	}
}
