using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box4 L" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBox4L : ICssShape
	{
		public static readonly Guid Id = new("23d1a6de-d415-5daa-bcc8-f27b2fabcfaf");

		public static string TypeName => "Steel Box4 L";
	}
}
