using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Sigma" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledSigma : ICssShape
	{
		public static readonly Guid Id = new("48de1d79-f6a8-5667-8914-4d319f6241d7");

		public static string TypeName => "Thin Walled Sigma";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Lip { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
		public double MidWebHeight { get; init; }
		public double EdgeWebPartHeight { get; init; }
		public double WebFoldDepth { get; init; }
	}
}
