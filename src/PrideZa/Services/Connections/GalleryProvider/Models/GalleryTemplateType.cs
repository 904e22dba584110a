namespace PrideZa.Services.Connections.GalleryProvider.Models
{
	/// <summary>
	/// What a gallery template is for: the pictures of a mailed report or a thumbnail.
	/// </summary>
	public enum GalleryTemplateType
	{
		Mail,
		Thumbnail,
	}
}
