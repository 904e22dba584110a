using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete IHaunch Chamfer Asym" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteIHaunchChamferAsym : ICssShape
	{
		public static readonly Guid Id = new("c63d5619-d079-5156-85a4-142c69a92846");

		public static string TypeName => "Concrete IHaunch Chamfer Asym";
	}
}
