using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Box1" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeBox1 : ICssShape
	{
		public static readonly Guid Id = new("3657eb3c-fdda-520b-8e9c-cbd9947e3e6a");

		public static string TypeName => "Concrete Composite Box1";
	}
}
