using System;
using System.Collections.Generic;

namespace PrideZa.Services.Connections.GalleryProvider.Models
{
	/// <summary>
	/// One picture of a gallery template: its id and name, the presenter that draws it and the saved
	/// setup (drawing, check and viewport values by key).
	/// </summary>
	public class PictureGalleryItemDomain
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string PresenterId { get; set; }

		public IReadOnlyDictionary<string, object> Setup { get; set; } = new Dictionary<string, object>();
	}
}
