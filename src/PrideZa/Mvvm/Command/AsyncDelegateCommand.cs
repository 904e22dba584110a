using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Mvvm.Command
{
	/// <summary>
	/// Asynchronous DelegateCommand: each execution gets a new cancellation token, which Cancel
	/// cancels.
	/// </summary>
	public class AsyncDelegateCommand : CommandAsyncBase, IAsyncDelegateCommand
	{
		private readonly Func<CancellationToken, Task> executeMethod;

		private CancellationTokenSource cancellationTokenSource;

		private Task executionTask;

		public AsyncDelegateCommand(Func<CancellationToken, Task> executeMethod)
		{
			this.executeMethod = executeMethod;
		}

		public override Task ExecutionTask => executionTask;

		public override bool IsRunning => executionTask != null && !executionTask.IsCompleted;

		public override bool CanBeCanceled => true;

		public override bool IsCancellationRequested => cancellationTokenSource?.IsCancellationRequested == true;

		public override Task ExecuteAsync(object parameter)
		{
			cancellationTokenSource = new CancellationTokenSource();
			executionTask = executeMethod(cancellationTokenSource.Token);
			return executionTask;
		}

		public override void Cancel()
		{
			cancellationTokenSource?.Cancel();
		}
	}
}
