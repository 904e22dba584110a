using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Cp" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledCp : ICssShape
	{
		public static readonly Guid Id = new("4df69fc1-c8eb-5f50-b01a-781779ff97e8");

		public static string TypeName => "Thin Walled Cp";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Lip { get; init; }
		public double Thickness { get; init; }
		public double Lip2 { get; init; }
		public double Lip2angle { get; init; }
		public double Radius { get; init; }
	}
}
