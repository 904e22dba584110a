using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Services.Connections.GalleryProvider.Models;

namespace PrideZa.Connections.PresentationLogic.Factories
{
	/// <summary>
	/// Restores the camera of a gallery item as viewport settings of the given name.
	/// </summary>
	public interface ICustomViewportSettingsFactory
	{
		CustomViewportSettings Create(PictureGalleryItemDomain pictureGallery, string name);
	}
}
