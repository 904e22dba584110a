namespace PrideZa.LibItemsInProjectEditor.Models
{
	/// <summary>Which shapes the shape selector dialog lists.</summary>
	public enum CssShapeDialogFilter
	{
		All,
		Custom,
		Favorites,
	}
}
