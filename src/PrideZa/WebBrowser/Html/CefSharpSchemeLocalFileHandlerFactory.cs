using CefSharp;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Handler factory of the "localfile" scheme, through which the HTML control reads local resources.
	/// </summary>
	public class CefSharpSchemeLocalFileHandlerFactory : ISchemeHandlerFactory
	{
	}
}
