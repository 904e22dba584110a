using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Box" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeBox : ICssShape
	{
		public static readonly Guid Id = new("2aa28245-575f-50dd-bc0f-bb1e7c71ef2c");

		public static string TypeName => "Concrete Composite Box";
	}
}
