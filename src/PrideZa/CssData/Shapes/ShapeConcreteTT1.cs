using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete TT1" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTT1 : ICssShape
	{
		public static readonly Guid Id = new("61f702f4-f45f-59f6-88bb-50c59b885763");

		public static string TypeName => "Concrete TT1";
	}
}
