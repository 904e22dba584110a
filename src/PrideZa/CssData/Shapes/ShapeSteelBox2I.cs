using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box2 I" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBox2I : ICssShape
	{
		public static readonly Guid Id = new("a8aa3844-4879-58fd-a148-383f3f77d816");

		public static string TypeName => "Steel Box2 I";
	}
}
