using ConModeler.ConnectionPlugIn;
using PrideZa.Services.Connections.GalleryProvider.Models;

namespace PrideZa.Connections.PresentationLogic.Factories
{
	/// <summary>
	/// Restores the drawing setup of the scene a gallery item saved.
	/// </summary>
	public interface IConnectionDrawingSetupFactory
	{
		ConnectionDrawingSetup Create(PictureGalleryItemDomain pictureGallery);
	}
}
