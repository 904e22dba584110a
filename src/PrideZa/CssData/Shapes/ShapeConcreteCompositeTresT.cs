using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Tres T" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeTresT : ICssShape
	{
		public static readonly Guid Id = new("50dd9eb5-948d-5bcd-b091-d86aa949a7a4");

		public static string TypeName => "Concrete Composite Tres T";
	}
}
