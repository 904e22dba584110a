using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled C" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledC : ICssShape
	{
		public static readonly Guid Id = new("eb4556ca-d416-53b5-b308-bc1b5af6ce6e");

		public static string TypeName => "Thin Walled C";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Lip { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
	}
}
