using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Box" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteBox : ICssShape
	{
		public static readonly Guid Id = new("70ae0c31-62af-5cb2-a79d-9239dde9fdd2");

		public static string TypeName => "Concrete Box";
	}
}
