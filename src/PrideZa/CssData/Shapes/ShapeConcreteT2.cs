using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete T2" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteT2 : ICssShape
	{
		public static readonly Guid Id = new("45f74681-3a69-5387-b2e6-821df023ebcc");

		public static string TypeName => "Concrete T2";
	}
}
