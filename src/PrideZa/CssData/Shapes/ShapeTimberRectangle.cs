using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Timber Rectangle" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeTimberRectangle : ICssShape
	{
		public static readonly Guid Id = new("3c66e692-fd76-57ca-9c1c-67b49f784b78");

		public static string TypeName => "Timber Rectangle";
	}
}
