namespace PrideZa.Conversion.Service
{
	/// <summary>
	/// An item of the library that a conversion may map to: its id, labels and value.
	/// </summary>
	public class LibraryItem
	{
		public string ItemGuid { get; set; }

		public string ItemLabel { get; set; }

		public string Label { get; set; }

		public string Value { get; set; }
	}
}
