/*
 * Base class for synchronous WPF commands. Subclasses supply Execute and may override CanExecute,
 * which returns true by default. RaiseCanExecuteChanged tells listeners to re-query CanExecute,
 * and moves onto the application dispatcher's thread when it is called from any other thread.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PrideZa.Diagnostics;

namespace PrideZa.Mvvm.Command
{
	public abstract class CommandBase : ICommandWithRaiseCanExecuteChanged
	{
        private static readonly IIdeaLogger ideaLoggerCrossPlatform = IdeaDiagnostics.GetLogger("ws.base.gui.main", LoggerCreationOptions.CrossPlatform);

		public abstract void Execute(object parameter);

		#region ICommand interface
		public event EventHandler CanExecuteChanged;

		private void OnCanExecuteChanged()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}

		private void RaiseCanExecuteChangedOnUiThread()
		{
			// With no subscribers there is nothing to notify, so the dispatcher lookup is skipped.
			if (CanExecuteChanged == null)
			{
				return;
			}

			var dispatcher = Application.Current?.Dispatcher;
			// Off the UI thread, BeginInvoke queues the event and returns before any handler runs.
			// On the UI thread, or with no running Application, handlers run immediately.
			if (dispatcher != null && dispatcher.Thread != Thread.CurrentThread)
			{
				ideaLoggerCrossPlatform.LogDebug("CanExecuteChanged is being raised through Dispatcher from a non-UI thread!");
				dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(OnCanExecuteChanged));
			}
			else
			{
				OnCanExecuteChanged();
			}
		}

		/// <summary>
		/// If the command is CanExecute or not shound be re-evaluated
		/// </summary>
		public void RaiseCanExecuteChanged()
		{
			RaiseCanExecuteChangedOnUiThread();
		}

		public virtual bool CanExecute(object parameter)
		{
			return true;
		}
		#endregion ICommand interface
	}
}
