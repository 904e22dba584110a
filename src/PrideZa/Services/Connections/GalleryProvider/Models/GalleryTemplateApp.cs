namespace PrideZa.Services.Connections.GalleryProvider.Models
{
	/// <summary>
	/// The application a gallery template belongs to.
	/// </summary>
	public enum GalleryTemplateApp
	{
		ProtocolConnectionApp,
		BlobConDoc,
	}
}
