/*
 * Abstract WPF command base: subclasses supply CanExecute and Execute, CanExecuteChanged is raised
 * on the application's UI thread, and a last error message is kept for callers.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SyneLin.TemplateFileManagerUI.Commands
{
    public abstract class CommandBase : ICommand
    {
        /// <summary>
        /// Set only by subclasses; GetLastError returns it, null until assigned.
        /// </summary>
        protected string lastErrorMsg;

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }
        protected virtual void OnCanExecuteChanged()
        {
            Dispatcher dispatcher = null;
            // With no running Application, dispatcher stays null and handlers run on the calling
            // thread.
            if (Application.Current != null)
            {
                dispatcher = Application.Current.Dispatcher;
            }

            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                if (dispatcher == null || dispatcher.CheckAccess())
                {
                    handler(this, EventArgs.Empty);
                }
                else
                {
                    // Off the UI thread, the method re-queues itself on the dispatcher so bound
                    // controls are notified on their own thread.
                    dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(OnCanExecuteChanged));
                }
            }
        }

        public abstract bool CanExecute(object parameter);
        public event EventHandler CanExecuteChanged;

        public abstract void Execute(object parameter);

        public string GetLastError()
        {
            return lastErrorMsg;
        }
    }
}
