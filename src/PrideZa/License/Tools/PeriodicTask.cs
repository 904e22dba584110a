/*
 * Runs an asynchronous callback repeatedly with a fixed delay, from construction until disposal.
 * The constructor starts the loop at once and keeps its task and cancellation source. Dispose
 * cancels the source, which ends the current wait and stops further runs. Each run is awaited
 * before the next delay starts, so runs never overlap and the period is measured from the end of
 * one run to the start of the next. Failures in the callback are logged and do not stop the loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Checks;

namespace PrideZa.License.Tools;

internal class PeriodicTask : IDisposable
{
	private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.tools.periodictask");

	private bool disposedValue;

	private readonly TimeSpan period;

	private readonly Func<CancellationToken, Task> periodicTaskAction;

	private CancellationTokenSource? periodicTaskCancellationTokenSource;

	private Task? periodicTask;

	private string periodicTaskName;

	public PeriodicTask(TimeSpan period, bool runImmediately, string periodicTaskName, Func<CancellationToken, Task> periodicTaskAction)
	{
		this.period = period;
		this.periodicTaskAction = periodicTaskAction;
		this.periodicTaskName = periodicTaskName;

		ideaLogger.LogDebug("{Name}: Constructing periodic task with period {Period} s.", this.periodicTaskName, period.TotalSeconds);

		periodicTaskCancellationTokenSource = new CancellationTokenSource();
		// The loop starts in the constructor; the stored task is not awaited anywhere in this
		// class and only tells Dispose that cleanup is needed.
		periodicTask = StartPeriodicRenewalTask(runImmediately, periodicTaskCancellationTokenSource.Token);
	}

	protected virtual void Dispose(bool disposing)
	{
		ideaLogger.LogTrace("{Name}: Disposing...", periodicTaskName);
		if (!disposedValue)
		{
			if (disposing)
			{
				if (periodicTask != null)
				{
					Task.Run(async () =>
					{
						periodicTaskCancellationTokenSource!.Cancel();
						await Task.CompletedTask;
					}).WaitOnNonUiThread();

					// Dispose does not wait for the loop or a running callback to finish; the loop
					// ends by itself once it observes the cancellation.
					periodicTask = null;

					periodicTaskCancellationTokenSource!.Dispose();
					periodicTaskCancellationTokenSource = null;
				}
			}

			// A second Dispose call skips the cleanup because of this flag.
			disposedValue = true;
		}

		ideaLogger.LogTrace("{Name}: Disposed.", periodicTaskName);
	}

	/// <summary>
	/// Starts the periodic task.
	/// </summary>
	/// <param name="runImmediately">When 'true', the periodic task is started immediately. When 'false', one period is waited-out before the first call.</param>
	/// <param name="cancellationToken">Cancellation token.</param>
	/// <returns><see cref="Task"/>.</returns>
	private async Task StartPeriodicRenewalTask(bool runImmediately, CancellationToken cancellationToken)
	{
		ideaLogger.LogDebug("{Name}: Started periodic task, runImmediately = {RunImmediately}.", periodicTaskName, runImmediately);
		if (runImmediately)
			await InvokeTaskJob(cancellationToken).ConfigureAwait(false);

		while (!cancellationToken.IsCancellationRequested)
		{
			ideaLogger.LogTrace("{Name}: Waiting for {Period} s...", periodicTaskName, period.TotalSeconds);
			try
			{
				// Cancellation during the wait throws TaskCanceledException, which is swallowed so
				// the loop exits through the checks below instead of faulting.
				await Task.Delay(period, cancellationToken).ConfigureAwait(false);
			}
			catch (TaskCanceledException)
			{
				ideaLogger.LogTrace("{Name}: Run of task was canceled.", periodicTaskName);
			}

			// Checked again so that no run starts after a cancelled wait.
			if (!cancellationToken.IsCancellationRequested)
				await InvokeTaskJob(cancellationToken).ConfigureAwait(false);
		}
		ideaLogger.LogDebug("{Name}: Terminated periodic task.", periodicTaskName);
	}

	private async Task InvokeTaskJob(CancellationToken cancellationToken)
	{
		// A failed or cancelled run is only logged, and the next period still follows unless the
		// token is cancelled.
		try
		{
			ideaLogger.LogTrace("{Name}: Invoking action...", periodicTaskName);
			await periodicTaskAction(cancellationToken).ConfigureAwait(false);
		}
		catch (TaskCanceledException)
		{
			ideaLogger.LogTrace("{Name}: Run of task was canceled.", periodicTaskName);
		}
		catch (Exception ex)
		{
			ideaLogger.LogDebug("{Name}: Periodic task failed with error '{ExceptionMessage}'.", periodicTaskName, ex.GetNonAggregatedException().Message);
		}
	}

	public void Dispose()
	{
		// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
