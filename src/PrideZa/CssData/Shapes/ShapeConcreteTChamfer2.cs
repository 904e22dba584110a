using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Concrete TChamfer2" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeConcreteTChamfer2 : ICssShape
	{
		public static readonly Guid Id = new("c861cb44-d8a0-5be1-9451-c33c9649f731");

		public static string TypeName => "Concrete TChamfer2";
	}
}
