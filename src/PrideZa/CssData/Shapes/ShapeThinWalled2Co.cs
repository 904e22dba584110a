using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled2 Co" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalled2Co : ICssShape
	{
		public static readonly Guid Id = new("bd33b3ef-e1f3-537d-968a-48eebf210de1");

		public static string TypeName => "Thin Walled2 Co";

		public double Height { get; init; }
		public double Width { get; init; }
		public double Lip { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
		public double Distance { get; init; }
	}
}
