using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete TT" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTT : ICssShape
	{
		public static readonly Guid Id = new("4a6ce2a9-e38c-5ddf-b010-ca69d267b101");

		public static string TypeName => "Concrete TT";
	}
}
