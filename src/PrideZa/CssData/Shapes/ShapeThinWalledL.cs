using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled L" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledL : ICssShape
	{
		public static readonly Guid Id = new("dcdc4f5c-f8ed-5f33-a629-3545099f1d08");

		public static string TypeName => "Thin Walled L";

		public bool MirrorY { get; init; }
		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
	}
}
