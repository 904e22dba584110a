using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Chamf" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeChamf : ICssShape
	{
		public static readonly Guid Id = new("fef08f58-0371-5ad6-9df9-bfa7f6bc024b");

		public static string TypeName => "Concrete Composite Chamf";
	}
}
