using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete TChamfer1" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTChamfer1 : ICssShape
	{
		public static readonly Guid Id = new("4ae1ecc0-d072-59c8-9350-57d6a4777040");

		public static string TypeName => "Concrete TChamfer1";
	}
}
