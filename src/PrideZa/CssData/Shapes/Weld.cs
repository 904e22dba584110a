namespace PrideZa.CssData.Shapes
{
	/// <summary>A weld of a welded or composed shape: its type and size.</summary>
	public sealed record Weld(WeldType Type, double Size);
}
