using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Pair Uc" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelPairUc : ICssShape
	{
		public static readonly Guid Id = new("9dbd8f02-30f8-5cfd-9f51-55a6be4bca32");

		public static string TypeName => "Steel Pair Uc";
	}
}
