using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite IT" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeIT : ICssShape
	{
		public static readonly Guid Id = new("657e848d-164a-555f-abb8-a581912f9341");

		public static string TypeName => "Concrete Composite IT";
	}
}
