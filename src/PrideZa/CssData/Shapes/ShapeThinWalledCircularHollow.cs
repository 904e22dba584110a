using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Circular Hollow" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledCircularHollow : ICssShape
	{
		public static readonly Guid Id = new("6775fee7-e487-52e5-9585-8120819d0dfb");

		public static string TypeName => "Thin Walled Circular Hollow";

		public double Diameter { get; init; }
		public double Thickness { get; init; }
	}
}
