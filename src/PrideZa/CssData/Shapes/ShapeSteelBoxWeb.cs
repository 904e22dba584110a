using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box Web" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBoxWeb : ICssShape
	{
		public static readonly Guid Id = new("b0aa4fd1-ceaa-5547-ba78-9fac7fc00a4e");

		public static string TypeName => "Steel Box Web";
	}
}
