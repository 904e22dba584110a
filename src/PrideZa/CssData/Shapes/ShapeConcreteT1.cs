using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete T1" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteT1 : ICssShape
	{
		public static readonly Guid Id = new("c3464098-251e-52e5-b2b4-86a24ecc6b77");

		public static string TypeName => "Concrete T1";
	}
}
