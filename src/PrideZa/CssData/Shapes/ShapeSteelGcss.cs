using System;

namespace PrideZa.CssData.Shapes
{
	/// <summary>Cross-section shape "Steel Gcss" given by its parameters (lengths in metres).</summary>
	public sealed record ShapeSteelGcss : ICssShape
	{
		public static readonly Guid Id = new("1d9da80a-f40c-5a5a-80ec-ba803b78606b");

		public static string TypeName => "Steel Gcss";

		public ShapeSteelGcss()
		{
			this.Data = new GcssShapeData(new GcssComponent[0]);
		}

		public ShapeSteelGcss(GcssShapeData data)
		{
			this.Data = data;
		}

		/// <summary>The drawing of the shape: its components.</summary>
		public GcssShapeData Data { get; init; }
	}
}
