using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box2 L" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBox2L : ICssShape
	{
		public static readonly Guid Id = new("2e919b98-e28d-5488-8834-9a36ea514bce");

		public static string TypeName => "Steel Box2 L";
	}
}
