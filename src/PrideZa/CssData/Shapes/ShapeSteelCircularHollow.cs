using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Circular Hollow" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelCircularHollow : ICssShape
	{
		public static readonly Guid Id = new("c665ed60-132e-5915-b9cf-030b03d4b344");

		public static string TypeName => "Steel Circular Hollow";

		public double Diameter { get; init; }
		public double Thickness { get; init; }
	}
}
