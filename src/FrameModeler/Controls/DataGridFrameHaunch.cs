/*
 * Closes DiGridView over HaunchVM with no members of its own; DataGridHaunch makes the same
 * pairing, so the two classes behave alike.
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
    public class DataGridFrameHaunch : DiGridView<HaunchVM>
    {
        public DataGridFrameHaunch()
        {
        }
    }
}
