using System;

namespace PrideZa.ConDesignProposer.Common.Exceptions
{
	/// <summary>
	/// Syncing the connection library failed; the cause is the inner exception.
	/// </summary>
	public class ConnectionLibrarySyncException : Exception
	{
		public ConnectionLibrarySyncException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
