namespace ConModeler.Report.HtmlReport
{
	/// <summary>
	/// Settings local to the HTML report of connections, imported statically by the formula
	/// generators.
	/// </summary>
	public static class ReportLocalSettings
	{
	}
}
