namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>Where the shape of a cross-section may be taken from in the editor.</summary>
	public enum CssShapeSource
	{
		/// <summary>Only as a custom (user-defined) section.</summary>
		Custom,

		/// <summary>From a library table or as a custom section.</summary>
		Both,
	}
}
