namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
	/// <summary>
	/// The opening and closing parts of an HTML report page.
	/// </summary>
	public static class ProtocolHelpersCs
	{
		public static string WriteBeginHtml() => "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>";

		public static string WriteEndHtml() => "</html>";
	}
}
