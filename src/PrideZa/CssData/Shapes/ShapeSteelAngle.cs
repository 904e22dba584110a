using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Angle" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelAngle : ICssShape
	{
		public static readonly Guid Id = new("f649a0ff-7920-5ce6-8dbc-cc210107ec75");

		public static string TypeName => "Steel Angle";

		public bool MirrorZ { get; init; }
		public bool MirrorY { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double Thickness { get; init; }
		public double InnerRadius { get; init; }
		public double EdgeRadius { get; init; }
	}
}
