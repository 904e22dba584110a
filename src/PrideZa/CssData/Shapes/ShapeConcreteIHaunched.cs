using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete IHaunched" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteIHaunched : ICssShape
	{
		public static readonly Guid Id = new("535f9266-fc81-5152-b882-9d5cbc797f58");

		public static string TypeName => "Concrete IHaunched";
	}
}
