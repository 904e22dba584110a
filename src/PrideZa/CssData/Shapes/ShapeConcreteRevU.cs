using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Rev U" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteRevU : ICssShape
	{
		public static readonly Guid Id = new("c3721731-5318-5b13-b18b-d5c05e859eac");

		public static string TypeName => "Concrete Rev U";
	}
}
