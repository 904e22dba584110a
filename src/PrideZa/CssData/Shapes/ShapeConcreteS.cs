using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete S" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteS : ICssShape
	{
		public static readonly Guid Id = new("b82dbb6a-bdaf-5f2d-a6a9-5cfa004a6ab2");

		public static string TypeName => "Concrete S";

		public double H { get; init; }
		public double Bt { get; init; }
		public double Bb { get; init; }
		public double Bw { get; init; }
		public double Tt { get; init; }
		public double Tb { get; init; }
	}
}
