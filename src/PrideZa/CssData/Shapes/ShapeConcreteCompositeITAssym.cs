using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite ITAssym" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeITAssym : ICssShape
	{
		public static readonly Guid Id = new("15a4f5a7-3a56-5647-9fcc-ef50f7aa5349");

		public static string TypeName => "Concrete Composite ITAssym";
	}
}
