namespace PrideZa.Services.Connections.GalleryProvider.Models
{
	/// <summary>
	/// The manifest of a template file, from which the gallery items of the template are loaded.
	/// </summary>
	public class TemplateFileManifestDomain
	{
	}
}
