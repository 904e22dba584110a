using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Z" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledZ : ICssShape
	{
		public static readonly Guid Id = new("d61d5470-e4ca-5c6b-bb5f-530f04dbaffd");

		public static string TypeName => "Thin Walled Z";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
	}
}
