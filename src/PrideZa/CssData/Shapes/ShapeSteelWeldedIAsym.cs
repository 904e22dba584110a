using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Welded IAsym" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelWeldedIAsym : ICssShape
	{
		public static readonly Guid Id = new("693880e4-cf61-5066-a265-10dc12e8519d");

		public static string TypeName => "Steel Welded IAsym";
	}
}
