using System;
using System.Drawing.Imaging;
using PrideZa.Public;

namespace PrideZa.Connections.Report.Services
{
	/// <summary>
	/// Implements image storage service
	/// </summary>
	internal class ImageStorageService : IImageStorageService
	{
		/// <summary>
		/// It stays null with the single-argument constructor, and then images are stored at the
		/// root rather than in a connection folder.
		/// </summary>
		private readonly Guid? connectionId = null;
		private readonly IBlobStorage storage;

		/// <summary>
		/// Instantiates <see cref="ImageStorageService"/>
		/// </summary>
		/// <param name="storage">Image storage repository</param>
		public ImageStorageService(IBlobStorage storage)
		{
			this.storage = storage;
		}

		/// <summary>
		/// Instantiates <see cref="ImageStorageService"/>
		/// </summary>
		/// <param name="connectionId">Connection id</param>
		/// <param name="storage">Image storage repository</param>
		public ImageStorageService(Guid connectionId, IBlobStorage storage)
		{
			this.connectionId = connectionId;
			this.storage = storage;
		}

		/// <summary>
		/// Saves image to blob storage and returns image file name with extension
		/// </summary>
		/// <param name="imageFormat">Image format</param>
		/// <param name="image">Image stream data</param>
		/// <param name="imageName">Image name</param>
		/// <returns>Image file name with extension</returns>
		/// <exception cref="ArgumentNullException">Thrown when the image stream is null</exception>
		public string SaveImage(ImageFormat imageFormat, System.IO.Stream image, string imageName)
		{
			if (image == null)
			{
				throw new ArgumentNullException(nameof(image));
			}

			// For example, "View1" with Png gives "View1.png".
			var imageFullName = $"{imageName}.{imageFormat.ToString().ToLower()}";
			var imageFileName = imageFullName;
			if (connectionId.HasValue)
			{
				// With a connection id the result becomes "<id>/View1.png", using the platform's
				// path separator. The returned name includes this folder.
				imageFileName = System.IO.Path.Combine(connectionId.Value.ToString(), imageFullName);
			}
			this.storage.Write(image, imageFileName);
			return imageFileName;
		}
	}
}
