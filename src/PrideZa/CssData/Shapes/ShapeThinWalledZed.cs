using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Zed" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledZed : ICssShape
	{
		public static readonly Guid Id = new("b8f8dd8a-0ec2-55a9-8788-18d5a8b34001");

		public static string TypeName => "Thin Walled Zed";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Lip { get; init; }
		public double Thickness { get; init; }
		public double Radius { get; init; }
	}
}
