namespace GALVENO.UI.Common.Selection
{
	/// <summary>Picks entities in the viewport; no member is called yet.</summary>
	public interface ISelectionController
	{
	}
}
