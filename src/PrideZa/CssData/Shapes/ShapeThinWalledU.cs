using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled U" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledU : ICssShape
	{
		public static readonly Guid Id = new("c03a7ca6-31c2-5d8c-a6c9-736b71e2c3ac");

		public static string TypeName => "Thin Walled U";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
	}
}
