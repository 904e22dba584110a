using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel T" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelT : ICssShape
	{
		public static readonly Guid Id = new("888729d5-e5ba-5587-a37d-1c6484708b93");

		public static string TypeName => "Steel T";

		public double Height { get; init; }
		public double Width { get; init; }
		public bool MirrorY { get; init; }
		public double FlangeThickness { get; init; }
		public double FlangeTaper { get; init; }
		public double WebThickness { get; init; }
		public double WebFlangeRadius { get; init; }
		public double EdgeRadius { get; init; }
	}
}
