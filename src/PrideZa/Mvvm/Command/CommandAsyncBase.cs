using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Input;
using PrideZa.Diagnostics;

namespace PrideZa.Mvvm.Command
{
    /// <summary>
    /// Base for async commands. Subclasses implement ExecuteAsync and override what they support,
    /// since ExecutionTask, IsRunning and Cancel throw NotSupportedException here.
    /// </summary>
    public abstract class CommandAsyncBase : IAsyncRelayCommandWithNotifyCanExecuteChanged, IAsyncRelayCommand
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.mvvm.command.commandasyncbase");

        public abstract Task ExecuteAsync(object parameter);

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the <see cref="Task"/> containing the info on the current execution (if in progress).
        /// </summary>
        public virtual Task ExecutionTask => throw new NotSupportedException();

        /// <inheritdoc/>
        public virtual bool CanBeCanceled => false;

        /// <inheritdoc/>
        public virtual bool IsCancellationRequested => false;

        /// <inheritdoc/>
        public virtual bool IsRunning => throw new NotSupportedException();

        /// <inheritdoc/>
        public event EventHandler CanExecuteChanged;

        /// <inheritdoc/>
        public void RaiseCanExecuteChanged()
        {
            // With no subscribers nothing is dispatched or logged.
            if (CanExecuteChanged == null)
            {
                return;
            }

            // Without a WPF Application (for example in tests), handlers run synchronously on the
            // calling thread.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && dispatcher.Thread != System.Threading.Thread.CurrentThread)
            {
                ideaLogger.LogDebug("CanExecuteChanged is being raised through Dispatcher from a non-UI thread!");
                // BeginInvoke queues the raise and returns at once, so handlers run later on the
                // UI thread, not before this method returns.
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(OnCanExecuteChanged));
            }
            else
            {
                OnCanExecuteChanged();
            }
        }

        private void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc/>
        public async void Execute(object parameter)
        {
            // Execute is async void, so any exception from ExecuteAsync is logged here at debug
            // level and never reaches the caller or the dispatcher.
            try
            {
                await ExecuteAsync(parameter);
            }
            catch (Exception ex)
            {
                ideaLogger.LogDebug($"Exception occurred during command execution: {ex}");
            }
        }

        /// <inheritdoc/>
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        /// <inheritdoc/>
        public virtual void Cancel()
        {
            // The base command cannot be cancelled, matching CanBeCanceled returning false.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Mandatory implementation due to the IRelayCommand interface.
        /// </summary>
        public void NotifyCanExecuteChanged()
        {
            // Unlike RaiseCanExecuteChanged, this raises on the calling thread without going
            // through the dispatcher.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// standard PropertyChanged handler
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The SetField methods conducts value comparison
        /// If the new value differs from the old one, PropertyChanged event is raised
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="field">Field to be updated</param>
        /// <param name="value">New value</param>
        /// <param name="propertyName">PropertyName is optional, but if not set, the propertyname is resolved from the caller</param>
        /// <returns>Returns if the value update was posed</returns>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Example: with field 5, value 5 returns false and raises nothing; value 6 stores it,
            // raises PropertyChanged for the caller's property name and returns true.
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);

            return true;
        }
    }
}
