using System;

namespace PrideZa.Diagnostics
{
	public static class ExceptionExtensions
	{
		/// <summary>The exception itself, or the first inner exception of an AggregateException (flattened).</summary>
		public static Exception GetNonAggregatedException(this Exception exception)
		{
			return exception is AggregateException aggregate && aggregate.Flatten().InnerExceptions.Count > 0
				? aggregate.Flatten().InnerExceptions[0]
				: exception;
		}
	}
}
