/*
 * Edit view model contract that exposes settable commands for new, edit, copy, move, delete and
 * paste. It also has a settable CanPaste flag.
 */
using GALVENO.CommonServices;
using CI.DataModel;
using GALVENO.DataModel.Infrastructure;
using GALVENO.DataModel.Member;
using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    public interface IEditJanetViewModel
    {
        ICommand NewCommand { get; set; }
        ICommand EditCommand { get; set; }
        ICommand CopyCommand { get; set; }
        ICommand MoveCommand { get; set; }
        ICommand DeleteCommand { get; set; }
        ICommand PasteCommand { get; set; }
        bool CanPaste { get; set; }



    }
}
