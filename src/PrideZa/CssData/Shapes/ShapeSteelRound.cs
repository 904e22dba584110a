using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Round" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelRound : ICssShape
	{
		public static readonly Guid Id = new("02d8e77a-f25e-5afc-b48a-7b3fab516328");

		public static string TypeName => "Steel Round";

		public double Diameter { get; init; }
		public double DiscretisationAngle { get; init; }
	}
}
