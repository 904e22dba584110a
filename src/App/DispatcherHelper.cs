using System;
using System.Windows;
using System.Windows.Threading;
using PrideZa.Diagnostics;

namespace App
{
	/// <summary>Runs work of the startup commands on the UI thread.</summary>
	internal static class DispatcherHelper
	{
		private static readonly IIdeaLogger Logger = IdeaLoggerFactory.Create(typeof(DispatcherHelper));

		/// <summary>
		/// Queues the action on the UI thread and returns at once. The action runs as the named
		/// operation in the log; a failure in it is logged with the error message and then passed on
		/// to the dispatcher.
		/// </summary>
		public static DispatcherOperation BeginInvoke(string operationName, string errorMessage, Action action)
		{
			Dispatcher dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
			return dispatcher.BeginInvoke(new Action(() =>
			{
				using (Logger.PushOperation(operationName))
				{
					try
					{
						action();
					}
					catch (Exception ex)
					{
						Logger.LogError(errorMessage, ex);
						throw;
					}
				}
			}));
		}
	}
}
