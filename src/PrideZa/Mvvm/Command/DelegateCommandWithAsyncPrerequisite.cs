/*
 * Command whose CanExecute stays false until a Task<bool> completes successfully. After that, the
 * optional predicate receives the task's result.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace PrideZa.Mvvm.Command
{
	/// <summary>
	/// Used for commands with async prerequisite task, which
	/// must be completed first before canExecuteMethod is evaluated
	/// </summary>
	public class DelegateCommandWithAsyncPrerequisite : DelegateCommand
	{
		private readonly Task<bool> prerequisiteTask;
		/// <summary>
		/// Takes the prerequisite's result; the base predicate is passed null and so always allows.
		/// </summary>
		private readonly Func<bool, bool> canExecuteMethod;

		public DelegateCommandWithAsyncPrerequisite(Task<bool> prerequisiteTask, Action executeMethod,
			Func<bool, bool> canExecuteMethod = null) : base(executeMethod, null)
		{
			this.prerequisiteTask = prerequisiteTask;
			this.canExecuteMethod = canExecuteMethod;

			// Once the task ends in any state, CanExecuteChanged is raised through the dispatcher
			// at idle priority, so bound controls re-query.
			prerequisiteTask.ContinueWith(_ =>
			{
				Application.Current?.Dispatcher?.Invoke(() => RaiseCanExecuteChanged(), DispatcherPriority.ApplicationIdle);
			});
		}

		protected override bool EvaluateCanExecute()
		{
			// A faulted or canceled task keeps the command disabled. Checking Status first means
			// Result is read only after success.
			return prerequisiteTask.Status == TaskStatus.RanToCompletion
				   && (canExecuteMethod == null || canExecuteMethod(prerequisiteTask.Result));
		}
	}
}
