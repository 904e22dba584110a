/*
 * Contract for the main view model. It exposes the selected element, the active input handler, the
 * active service command and the selected ribbon tab index, and it inherits the command events.
 */
using Ci.UI.ViewModel;
using GALVENO.CommonServices;
using GALVENO.CommonUI.ViewModel.HorizonSetup;
using GALVENO.CommonUI.ViewModel.SnapSetup;
using CI.DataModel;
using GALVENO.HandlerBase;
using GALVENO.MainApplicationProject;
using GALVENO.RegionNames;
using GALVENO.View.Common.Implementation;

namespace GALVENO.CommonViewModel
{
    public interface IMainViewModel : IExecuteCommandEventHandler
    {
        object SelectedElement { get;}

        IInputHandler ActiveInputHandler { get; set; }
        ServiceCommandBase ActiveServiceBaseCommand { get;  }
        int SelectedRibbonTabIndex { get; set; }
    }
}
