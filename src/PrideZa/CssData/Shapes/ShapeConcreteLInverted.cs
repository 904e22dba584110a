using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete LInverted" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteLInverted : ICssShape
	{
		public static readonly Guid Id = new("36d85448-2a4b-5947-8197-dbaa243240e4");

		public static string TypeName => "Concrete LInverted";
	}
}
