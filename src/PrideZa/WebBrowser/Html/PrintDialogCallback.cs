using System;
using CefSharp;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Callback when generating PDF in code behind (not in print preview)
	/// </summary>
	internal class PrintDialogCallback : IPrintToPdfCallback
	{
		#region InstanceFields

		public string FilePath { get; set; }

		/// <summary>
		/// Set by Dispose, which releases nothing else.
		/// </summary>
		public bool IsDisposed { get; private set; }

		#endregion

		public PrintDialogCallback(string filePath)
		{
			FilePath = filePath;
		}

		public event EventHandler<EventArgs> PrintDialogFinished;

		public void OnPdfPrintFinished(string path, bool ok)
		{
			// Fires on success and failure alike; path and ok are not passed on, so subscribers
			// cannot tell which happened.
			PrintDialogFinished?.Invoke(this, EventArgs.Empty);
		}

		public void Dispose()
		{
			IsDisposed = true;
		}
	}
}
