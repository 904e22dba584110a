/*
 * Extends the WPF ICommand with a Refresh method and a method that runs the service directly.
 */
using System.Windows.Input;

namespace GALVENO.CommonServices
{
    public interface IServiceCommand : ICommand
    {
        void Refresh();
        void ExecuteService();
    }
}
