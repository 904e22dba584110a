/*
 * Exception type that adds no members of its own and passes a message and optional inner exception
 * straight to the base constructors.
 */
using System;

namespace PrideZa.Services
{
	public class InvalidInputException : Exception
	{
		/// <inheritdoc/>
		public InvalidInputException(string message) : base(message)
		{
		}

		/// <inheritdoc/>
		public InvalidInputException() : base()
		{
		}

		/// <inheritdoc/>
		public InvalidInputException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
