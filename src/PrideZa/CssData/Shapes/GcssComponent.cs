namespace PrideZa.CssData.Shapes
{
	/// <summary>A component of a general steel shape: its region and the index of the material slot it is made of.</summary>
	public sealed record GcssComponent(Region Geometry, int MaterialIndex);
}
