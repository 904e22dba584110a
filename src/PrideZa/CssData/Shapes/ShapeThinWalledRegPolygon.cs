using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Reg Polygon" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledRegPolygon : ICssShape
	{
		public static readonly Guid Id = new("61f51fb7-4a9d-5821-af77-a636f360257c");

		public static string TypeName => "Thin Walled Reg Polygon";

		public double Radius { get; init; }
		public int Vertices { get; init; }
		public double Thickness { get; init; }
		public double FoldRadius { get; init; }
	}
}
