using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box Delta" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBoxDelta : ICssShape
	{
		public static readonly Guid Id = new("92fb2eab-6d35-5316-921e-6818cdf2a373");

		public static string TypeName => "Steel Box Delta";

		public enum BoxAlignment
		{
			center,
			left,
			right,
		}

		public bool MirrorY { get; init; }
		public double WebHeight { get; init; }
		public double TopFlangeThickness { get; init; }
		public double TopFlangeWidth { get; init; }
		public double BottomFlangeThickness { get; init; }
		public double BottomFlangeWidth { get; init; }
		public double WebPlateThickness { get; init; }
		public double WebDistance { get; init; }
		public BoxAlignment Alignment { get; init; }
		public double Overlap { get; init; }
		public Weld TopLeft { get; init; }
		public Weld TopRight { get; init; }
		public Weld BottomLeft { get; init; }
		public Weld BottomRight { get; init; }
	}
}
