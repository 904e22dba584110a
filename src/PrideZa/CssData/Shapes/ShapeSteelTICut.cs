using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel TICut" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelTICut : ICssShape
	{
		public static readonly Guid Id = new("d085e94f-cbac-516d-b446-a7eeec91db3b");

		public static string TypeName => "Steel TICut";

		public bool MirrorY { get; init; }
		public double Height { get; init; }
		public ShapeSteelI Subshape { get; init; }
	}
}
