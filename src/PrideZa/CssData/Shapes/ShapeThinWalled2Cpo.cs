using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled2 Cpo" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalled2Cpo : ICssShape
	{
		public static readonly Guid Id = new("5a76612b-b00f-5638-9e54-9059cb875e0e");

		public static string TypeName => "Thin Walled2 Cpo";

		public double Height { get; init; }
		public double Width { get; init; }
		public double Lip { get; init; }
		public double Thickness { get; init; }
		public double Lip2 { get; init; }
		public double Lip2angle { get; init; }
		public double Radius { get; init; }
		public double Distance { get; init; }
	}
}
