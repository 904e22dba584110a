/*
 * Command contract that adds property change notification to CanExecuteChanged refreshing.
 */
using System.ComponentModel;

namespace PrideZa.Mvvm.Command;

public interface IAsyncRelayCommandWithNotifyCanExecuteChanged : ICommandWithRaiseCanExecuteChanged, INotifyPropertyChanged
{
}
