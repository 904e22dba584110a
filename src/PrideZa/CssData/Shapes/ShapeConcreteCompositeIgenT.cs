using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Igen T" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeIgenT : ICssShape
	{
		public static readonly Guid Id = new("75470ee4-4915-5b05-afe7-8be091610bf0");

		public static string TypeName => "Concrete Composite Igen T";
	}
}
