using System;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// A connection design item as read from the design data (JSON).
	/// </summary>
	public class ConDesignItem : IConDesignItem
	{
		public Guid ConDesignItemId { get; set; }

		public string Name { get; set; }

		public string DesignCode { get; set; }

		/// <summary>Id of the item's picture; Guid.Empty when it has none.</summary>
		public Guid PictureId { get; set; }

		public ConDesignData DesignData { get; set; }
	}
}
