using System;
using System.Windows.Threading;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// Queues work on a dispatcher so that an exception it throws is logged under the name of the
	/// work instead of reaching the dispatcher.
	/// </summary>
	public static class BeginInvokeExceptionHandler
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.apperrorhandler");

		public static void BeginInvokeWithExceptionLogging(Dispatcher dispatcher, string actionName, Action action, DispatcherPriority priority)
		{
			dispatcher.BeginInvoke(priority, new Action(() =>
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					ideaLogger.LogError("'" + actionName + "' failed", e);
				}
			}));
		}
	}
}
