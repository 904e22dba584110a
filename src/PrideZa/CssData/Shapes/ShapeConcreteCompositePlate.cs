using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Plate" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositePlate : ICssShape
	{
		public static readonly Guid Id = new("c87bbd9b-6042-59f2-9c1e-f9d217cc371c");

		public static string TypeName => "Concrete Composite Plate";
	}
}
