using System.Collections.Generic;

namespace PrideZa.CssData.Shapes
{
	/// <summary>The drawing of a general steel shape: its components.</summary>
	public sealed record GcssShapeData(IReadOnlyList<GcssComponent> Components);
}
