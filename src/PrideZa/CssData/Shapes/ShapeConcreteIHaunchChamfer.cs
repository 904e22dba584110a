using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete IHaunch Chamfer" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteIHaunchChamfer : ICssShape
	{
		public static readonly Guid Id = new("4e0d0439-7a1a-55e8-96dd-fc3a82be3fe4");

		public static string TypeName => "Concrete IHaunch Chamfer";
	}
}
