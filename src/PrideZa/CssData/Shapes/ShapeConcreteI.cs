using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete I" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteI : ICssShape
	{
		public static readonly Guid Id = new("4eb6a291-834d-5734-b485-941821cb08bb");

		public static string TypeName => "Concrete I";
	}
}
