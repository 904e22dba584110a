using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box2 U" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBox2U : ICssShape
	{
		public static readonly Guid Id = new("fcb57c15-7121-55d9-9bbb-b160f95b8aa0");

		public static string TypeName => "Steel Box2 U";
	}
}
