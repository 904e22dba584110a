namespace PrideZa.CssData.Shapes
{
	/// <summary>The kind of material a material slot of a shape takes.</summary>
	public enum MaterialSlotType
	{
		Steel,
		Concrete,
		Weld,
		Timber,
		Bolt,
		Welding,
	}
}
