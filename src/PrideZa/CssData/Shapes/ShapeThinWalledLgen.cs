using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Lgen" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledLgen : ICssShape
	{
		public static readonly Guid Id = new("d0b4d3a1-0d57-5e13-9fd7-6bc3882ebca8");

		public static string TypeName => "Thin Walled Lgen";

		public bool MirrorY { get; init; }
		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double Angle { get; init; }
		public double Radius { get; init; }
	}
}
