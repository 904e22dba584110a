namespace PrideZa.ReportTools.ReportModel
{
	/// <summary>A row of a two-column table: a description and its value.</summary>
	public class ListItemData
	{
		public ListItemData()
		{
		}

		public ListItemData(string description, object value)
		{
			Description = description;
			Value = value;
		}

		public string Description { get; set; }

		public object Value { get; set; }
	}
}
