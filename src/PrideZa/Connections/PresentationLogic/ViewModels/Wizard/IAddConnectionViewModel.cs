/*
 * Exposes the wizard's three create commands, for a blank design, a blank model or the selected
 * design, and an IsAdding flag with change notification.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IAddConnectionViewModel : INotifyPropertyChanged
    {
        ICommand CreateBlankDesignCommand { get; }

        ICommand CreateBlankModelCommand { get; }

        ICommand CreateSelectedDesignCommand { get; }

        bool IsAdding { get; }
    }
}
