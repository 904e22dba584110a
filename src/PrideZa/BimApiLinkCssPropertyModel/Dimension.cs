namespace PrideZa.BimApiLinkCssPropertyModel
{
	/// <summary>
	/// The unit a length of a cross-section shape is shown and entered in.
	/// </summary>
	public enum Dimension
	{
		Millimeter,
	}
}
