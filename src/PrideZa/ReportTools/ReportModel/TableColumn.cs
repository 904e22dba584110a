namespace PrideZa.ReportTools.ReportModel
{
	public class TableColumn
	{
		public string Header { get; set; }
	}
}
