using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Thin Walled General" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeThinWalledGeneral : ICssShape
	{
		public static readonly Guid Id = new("f7f86fe3-8f23-5c89-af48-db7d20c807f6");

		public static string TypeName => "Thin Walled General";

		public double Thickness { get; init; }
		public double Radius { get; init; }

		/// <summary>The centreline the wall of the given thickness runs along.</summary>
		public Polyline Centerline { get; init; }
	}
}
