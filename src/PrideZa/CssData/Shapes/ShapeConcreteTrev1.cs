using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete Trev1" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTrev1 : ICssShape
	{
		public static readonly Guid Id = new("55887162-a96d-5fe1-9868-ad46ce2c5221");

		public static string TypeName => "Concrete Trev1";
	}
}
