/*
 * Window view model contract exposing settable apply and close commands.
 */
using GALVENO.CommonServices;
using CI.DataModel;
using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    public interface IWindowBaseViewModel
    {
        ICommand ApplyCommand { get; set; }
        ICommand CloseCommand { get; set; }

    }
}
