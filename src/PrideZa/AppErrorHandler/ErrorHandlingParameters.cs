using System;
using System.Collections.Generic;
using PrideZa.AppErrorHandler.Interfaces;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// How an error is shown to the user and what is sent with its report.
	/// </summary>
	public class ErrorHandlingParameters
	{
		public string DialogTitle { get; set; }

		public string Caption { get; set; }

		/// <summary>Values shown with the message.</summary>
		public List<string> Parameters { get; set; }

		/// <summary>Text of a link in the dialog; OnHyperlink gets the link's text and caption when it is clicked.</summary>
		public string HyperlinkText { get; set; }

		public Action<string, string> OnHyperlink { get; set; }

		/// <summary>Adds files to the error report.</summary>
		public Action<ILogAttachmentAppender> AppendLogAttachments { get; set; }
	}
}
