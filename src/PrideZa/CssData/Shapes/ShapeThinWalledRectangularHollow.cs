using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled Rectangular Hollow" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledRectangularHollow : ICssShape
	{
		public static readonly Guid Id = new("ea948ba8-f329-5a3c-8974-f65f3e942744");

		public static string TypeName => "Thin Walled Rectangular Hollow";

		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double InnerRadius { get; init; }
	}
}
