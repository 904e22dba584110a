using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete O" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteO : ICssShape
	{
		public static readonly Guid Id = new("c4248a77-aab3-5960-8b73-f0ba6c1aa6ec");

		public static string TypeName => "Concrete O";

		public double Diameter { get; init; }
		public double Alfa { get; init; }
	}
}
