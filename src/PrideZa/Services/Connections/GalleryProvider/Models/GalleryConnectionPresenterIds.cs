namespace PrideZa.Services.Connections.GalleryProvider.Models
{
	/// <summary>
	/// Ids of the presenters that draw a picture of a connection gallery template
	/// (<see cref="PictureGalleryItemDomain.PresenterId"/>).
	/// </summary>
	public static class GalleryConnectionPresenterIds
	{
		/// <summary>The 2D scene presenter: a picture that holds its own legend.</summary>
		public const string Scene2D = "Scene2D";
	}
}
