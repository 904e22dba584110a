namespace PrideZa.ReportTools
{
	/// <summary>Names of the HTML elements a formula block wraps its pieces in.</summary>
	public static class HTMLTag
	{
		public const string SPAN = "span";
	}
}
