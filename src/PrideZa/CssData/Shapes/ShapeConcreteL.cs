using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete L" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteL : ICssShape
	{
		public static readonly Guid Id = new("510675e6-9ef4-5348-9d5d-45376547b8b6");

		public static string TypeName => "Concrete L";
	}
}
