using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Box Fl" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelBoxFl : ICssShape
	{
		public static readonly Guid Id = new("711a2433-2949-514a-b34d-cb5a0abe029b");

		public static string TypeName => "Steel Box Fl";
	}
}
