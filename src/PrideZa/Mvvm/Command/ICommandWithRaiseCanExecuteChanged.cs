using System.Windows.Input;

namespace PrideZa.Mvvm.Command
{
    /// <summary>
    /// standard comand, which does not need to ImplementationOf the ICommand.CanExecuteChanged event
    /// </summary>
    public interface ICommandWithRaiseCanExecuteChanged : ICommand
    {
        /// <summary>
        /// Asks bound controls to query CanExecute again.
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
