using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete OHollow" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteOHollow : ICssShape
	{
		public static readonly Guid Id = new("da792f7c-a771-5cf2-8a13-e59538fe9190");

		public static string TypeName => "Concrete OHollow";
	}
}
