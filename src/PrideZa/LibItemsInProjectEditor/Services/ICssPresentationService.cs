using CI.SceneDrw2D;
using PrideZa.CssShapes.Models;

namespace PrideZa.LibItemsInProjectEditor.Services
{
	/// <summary>Draws the cross-section being edited for the picture of the editor.</summary>
	public interface ICssPresentationService
	{
		Scene2D GetPicture(ICssModel cssModel);
	}
}
