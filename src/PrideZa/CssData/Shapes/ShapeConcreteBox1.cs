using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Box1" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteBox1 : ICssShape
	{
		public static readonly Guid Id = new("cb17bd00-512e-563b-8501-aa24558bdbc0");

		public static string TypeName => "Concrete Box1";
	}
}
