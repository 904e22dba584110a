/*
 * Commands built from delegates. CanExecute is false when no execute action was given. Otherwise
 * the optional predicate decides, and a missing predicate counts as true. Execute invokes the
 * action, if there is one.
 */
using System;

namespace PrideZa.Mvvm.Command
{
	public class DelegateCommand : CommandBase
	{
		private readonly Action methodToBeExecuted;
		private readonly Func<bool> canExecuteMethod;

		public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod = null)
		{
			this.methodToBeExecuted = executeMethod;
			this.canExecuteMethod = canExecuteMethod;
		}

		/// <summary>
		/// The parameter is ignored. Subclasses change the rule by overriding EvaluateCanExecute.
		/// </summary>
		public override bool CanExecute(object parameter = null)
		{
			return this.methodToBeExecuted != null && EvaluateCanExecute();
		}

		public override void Execute(object parameter = null)
		{
			methodToBeExecuted?.Invoke();
		}

		/// <summary>
		/// Overridden by DelegateCommandWithAsyncPrerequisite to add its task check.
		/// </summary>
		protected virtual bool EvaluateCanExecute()
		{
			return canExecuteMethod == null || canExecuteMethod();
		}
	}

	public class DelegateCommand<T> : CommandBase
	{
		private readonly Action<T> methodToBeExecuted;

		private readonly Func<T, bool> canExecuteMethod;
		  

		public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
		{
            this.methodToBeExecuted = executeMethod;
			this.canExecuteMethod = canExecuteMethod;	 
		}

		public override bool CanExecute(object parameter)
		{
			return this.methodToBeExecuted != null && EvaluateCanExecute(parameter);
		}

		public override void Execute(object parameter)
		{
			// The parameter is cast to T, so it must be a T, or null when T is a reference type;
			// otherwise the cast throws.
			methodToBeExecuted?.Invoke((T)parameter);
		}

		protected virtual bool EvaluateCanExecute(object parameter)
		{
			return canExecuteMethod == null || canExecuteMethod((T)parameter);
		}
	}
}
