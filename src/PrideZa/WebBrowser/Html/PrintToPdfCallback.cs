/*
 * Raises PrintToPdfFinished whenever CefSharp reports the end of a code-started PDF print, whether
 * or not it succeeded. FilePath keeps the constructor's path, and disposing only marks IsDisposed.
 */
using System;
using CefSharp;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Callback in code behind (not in print preview)
	/// </summary>
	internal class PrintToPdfCallback : IPrintToPdfCallback
	{
		#region InstanceFields

		public string FilePath { get; set; }

		public bool IsDisposed { get; private set; }

		#endregion

		public PrintToPdfCallback(string filePath)
		{
			FilePath = filePath;
		}

		public event EventHandler<EventArgs> PrintToPdfFinished;

		public void OnPdfPrintFinished(string path, bool ok)
		{
			PrintToPdfFinished?.Invoke(this, EventArgs.Empty);
		}
		public void Dispose()
		{
			IsDisposed = true;
		}
	}

}
