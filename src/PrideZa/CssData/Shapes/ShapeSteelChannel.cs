using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Channel" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelChannel : ICssShape
	{
		public static readonly Guid Id = new("11913e36-3ee2-56d3-9ec2-0db49de207a3");

		public static string TypeName => "Steel Channel";

		public bool MirrorZ { get; init; }
		public double Height { get; init; }
		public double Width { get; init; }
		public double FlangeThickness { get; init; }
		public double FlangeTaper { get; init; }
		public double WebThickness { get; init; }
		public double WebFlangeRadius { get; init; }
		public double EdgeRadius { get; init; }
	}
}
