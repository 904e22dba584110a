using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete TInverted" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTInverted : ICssShape
	{
		public static readonly Guid Id = new("47d20be5-e8ca-5e7b-85e5-0722c94c48cf");

		public static string TypeName => "Concrete TInverted";

		public double Height { get; init; }
		public double Width { get; init; }
		public double Sh { get; init; }
		public double Th { get; init; }
	}
}
