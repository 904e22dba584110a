using ConModeler.ConnectionPlugIn;
using PrideZa.Services.Connections.GalleryProvider.Models;

namespace PrideZa.Connections.PresentationLogic.Factories
{
	/// <summary>
	/// Restores the check picture setup a gallery item saved.
	/// </summary>
	public interface ICheckSetupDataFactory
	{
		CheckSetupData Create(PictureGalleryItemDomain pictureGallery);
	}
}
