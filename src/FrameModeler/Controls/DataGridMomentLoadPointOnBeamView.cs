/*
 * Closes DiGridView over MomentLoadPointOnBeamVM; it adds no members beyond an empty constructor,
 * so the base class defines everything it does.
 */
using SyneLin.Controls;
using SyneLin.OpenModel;
using System.Windows;
using SyneLin.WsBase;
using SyneLin.WsLibBlock2DData;
using SyneLin.WsBase.Controls;
using Telerik.Windows.Data;
using SyneLin.WsCommon.WpfControls;
using FrameModeler.ViewModels;

namespace FrameModeler.Controls
{
    public class DataGridMomentLoadPointOnBeamView : DiGridView<MomentLoadPointOnBeamVM>
    {
        public DataGridMomentLoadPointOnBeamView()
        {
        }
    }
}
