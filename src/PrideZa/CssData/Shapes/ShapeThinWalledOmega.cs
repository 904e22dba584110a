using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Omega" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledOmega : ICssShape
	{
		public static readonly Guid Id = new("9465cb23-1166-5a2a-9c88-32cf0b4cb555");

		public static string TypeName => "Thin Walled Omega";

		public bool MirrorY { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double TopFlangeWidth { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
	}
}
