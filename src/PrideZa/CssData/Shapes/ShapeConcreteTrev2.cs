using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Trev2" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTrev2 : ICssShape
	{
		public static readonly Guid Id = new("d3495036-ebf0-54ab-9a6a-e918eb75cb7e");

		public static string TypeName => "Concrete Trev2";
	}
}
