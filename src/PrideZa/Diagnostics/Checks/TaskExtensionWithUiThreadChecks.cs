using System.Threading.Tasks;
using System.Windows;

namespace PrideZa.Diagnostics.Checks
{
	/// <summary>
	/// Blocking waits on tasks, meant for threads other than the UI thread: a wait on the UI thread is
	/// logged as a warning, since a task that needs the UI thread would deadlock there.
	/// </summary>
	public static class TaskExtensionWithUiThreadChecks
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("diagnostics.checks.taskextension");

		/// <summary>Waits for the task; its exception is rethrown as is, not wrapped in an AggregateException.</summary>
		public static void WaitOnNonUiThread(this Task task)
		{
			WarnOnUiThread();
			task.GetAwaiter().GetResult();
		}

		/// <summary>Waits for the task and returns its result; its exception is rethrown as is.</summary>
		public static T GetResultOnNonUiThread<T>(this Task<T> task)
		{
			WarnOnUiThread();
			return task.GetAwaiter().GetResult();
		}

		private static void WarnOnUiThread()
		{
			try
			{
				WarnOnWpfUiThread();
			}
			catch (System.IO.FileNotFoundException)
			{
				// no WPF in this runtime (Mono): there is no UI thread to warn about
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void WarnOnWpfUiThread()
		{
			var dispatcher = Application.Current?.Dispatcher;
			if (dispatcher != null && dispatcher.CheckAccess())
			{
				ideaLogger.LogWarning("Blocking wait for a task on the UI thread.");
			}
		}
	}
}
