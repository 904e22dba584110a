using System;

namespace PrideZa.Common.Exceptions
{
	/// <summary>The proxy settings of the program are not valid (e.g. a malformed address).</summary>
	public class InvalidProxyConfigurationException : Exception
	{
		public InvalidProxyConfigurationException(string message, Exception innerException = null) : base(message, innerException)
		{
		}
	}
}
