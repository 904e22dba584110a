/*
 * Accepts every download and saves it under the name given at construction.
 */
using CefSharp;

namespace PrideZa.WebBrowser.Html
{
	internal class PrintPreviewDownloadHandler : IDownloadHandler
	{
		private string m_suggestedFileName;

		public PrintPreviewDownloadHandler(string suggestedFileName)
		{
			m_suggestedFileName = suggestedFileName;
		}

		public bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod)
		{
			return true;
		}

		public bool OnBeforeDownload(
			IWebBrowser chromiumWebBrowser,
			IBrowser browser,
			DownloadItem downloadItem,
			IBeforeDownloadCallback callback)
		{
			// Passing true asks CEF to show the save dialog with this name as the default. The
			// fixed fallback is used only when the name is null, not when it is empty.
			callback.Continue(m_suggestedFileName ?? "IDEA TorneRa.pdf", true);

			return true;
		}

		/// <summary>
		/// Progress and completion updates are ignored.
		/// </summary>
		public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem,
			IDownloadItemCallback callback)
		{
		}
	}
}
