/*
 * Raises PrintFinished when CefSharp reports that the preview PDF has been written. The path and
 * success flag are not passed on. Disposing only sets IsDisposed.
 */
using System;
using CefSharp;

namespace PrideZa.WebBrowser.Html
{

	/// <summary>
	/// Callback when generating preview PDF
	/// </summary>
	internal class PrintPreviewCallback : IPrintToPdfCallback
	{
		public string FilePath { get; set; }

		public bool IsDisposed { get; private set; }

		public PrintPreviewCallback(string filePath)
		{
			FilePath = filePath;
		}

		public event EventHandler<EventArgs> PrintFinished;

		public void OnPdfPrintFinished(string path, bool ok)
		{
			PrintFinished?.Invoke(this, EventArgs.Empty);
		}
		public void Dispose()
		{
			IsDisposed = true;
		}
	}
}
