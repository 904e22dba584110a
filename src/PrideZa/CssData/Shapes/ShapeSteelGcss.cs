using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Gcss" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelGcss : ICssShape
	{
		public static readonly Guid Id = new("1d9da80a-f40c-5a5a-80ec-ba803b78606b");

		public static string TypeName => "Steel Gcss";
	}
}
