/*
 * Handles a failure to load the Mprl user tables: it logs a warning naming the file found in the
 * exception's Data, shows a localized OK warning dialog owned by the main window, and reports the
 * warning as resolved.
 */
using PrideZa.Diagnostics;
using System;
using System.Windows;
using PrideZa.Translation;
using PrideZa.Diagnostics.ExceptionHandler;

namespace PrideZa.AppErrorHandler
{
	public class MprlUserTablesInitExceptionHandler
	{
		/// <summary>
		/// Owner window for the dialog; set only by the constructor.
		/// </summary>
		private Window mainWindow;
		public MprlUserTablesInitExceptionHandler(Window mainWindow)
		{
			this.mainWindow = mainWindow;
		}

		public HandlingResult HandleMprlUserTablesInitException(Exception ex, string sourceId)
		{
			IIdeaLogger logger = IdeaDiagnostics.GetLogger("apperr.mprlusertablesinitexceptionhandler", LoggerCreationOptions.Default);
		  
			// Stays "<null>" when the exception has no "filename" entry, so the log and message
			// still show something.
			string filePath = "<null>";
			if (ex.Data != null && ex.Data.Contains("filename"))
			{
				filePath = ex.Data["filename"]!.ToString()!;
			}

			logger.LogWarning($"Loading of the Mprl user tables from file '{filePath}' failed", ex);

			string messageTpl = Resources.MprlUserTablesLoadErrorMessage;
			string title = Resources.MprlUserTablesLoadErrorTitle;
			// replace {0} and {1} place holders by filePath and ex.Message
			string message = string.Format(messageTpl, filePath, ex.Message);

			logger.LogDebug($"Showing OK warning dialog to the user with text '{message}'.");
			logger.LogScreenViewInformation("Warning_MprlUserTablesLoadFailed");
			// Blocks until the user closes the dialog, so the result is returned only afterwards.
			MessageBox.Show(mainWindow, message, title, MessageBoxButton.OK, MessageBoxImage.Warning);

			logger.LogDebug("Warning dialog was closed.");
			return HandlingResult.WarningResolved;
		}
	}
}
