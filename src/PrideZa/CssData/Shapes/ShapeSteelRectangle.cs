using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Rectangle" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelRectangle : ICssShape
	{
		public static readonly Guid Id = new("7dc47080-818c-5375-9e6b-42cd02a1a3c2");

		public static string TypeName => "Steel Rectangle";

		public double Height { get; init; }
		public double Width { get; init; }
	}
}
