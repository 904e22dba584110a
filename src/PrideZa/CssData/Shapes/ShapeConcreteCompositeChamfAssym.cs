using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Composite Chamf Assym" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteCompositeChamfAssym : ICssShape
	{
		public static readonly Guid Id = new("3a84c76d-3bc9-54b5-a720-fdb3dcb23895");

		public static string TypeName => "Concrete Composite Chamf Assym";
	}
}
