using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PrideZa.Diagnostics;
using PrideZa.SupportCenterConnector;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// An error shown to the user with links to the support centre's articles on its tags, logged at
	/// <see cref="LogLevel"/>.
	/// </summary>
	public class SupportCenterLinkedException : Exception
	{
		public SupportCenterLinkedException()
		{
		}

		public SupportCenterLinkedException(string message) : base(message)
		{
		}

		public SupportCenterLinkedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected SupportCenterLinkedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public List<SupportCenterTag> SupportCentrumTags { get; set; } = new List<SupportCenterTag>();

		public LogLevel LogLevel { get; set; } = LogLevel.Error;

		/// <summary>Whether the error dialog offers to open the licence program.</summary>
		public bool ShowLicenseButton { get; set; }
	}
}
