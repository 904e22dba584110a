using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Z" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteZ : ICssShape
	{
		public static readonly Guid Id = new("3ff649d3-5ccd-525a-a360-80a9aaff45b1");

		public static string TypeName => "Concrete Z";
	}
}
