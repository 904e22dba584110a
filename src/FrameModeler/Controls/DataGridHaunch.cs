/*
 * Closes DiGridView over HaunchVM, identical in shape to DataGridFrameHaunch; the empty
 * constructor leaves all setup to the generic base.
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
    public class DataGridHaunch : DiGridView<HaunchVM>
    {
        public DataGridHaunch()
        {
        }
    }
}
