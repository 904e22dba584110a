using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box Triangle" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBoxTriangle : ICssShape
	{
		public static readonly Guid Id = new("fb4eadd8-f9bd-5179-bcef-ce68568a8024");

		public static string TypeName => "Steel Box Triangle";
	}
}
