using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Igen" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeIgen : ICssShape
	{
		public static readonly Guid Id = new("ee147b81-3bf9-5fe8-b86a-66ba4c2c4edf");

		public static string TypeName => "Concrete Composite Igen";
	}
}
