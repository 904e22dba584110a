/*
 * Closes DiGridView over NodeVM; the empty constructor and the lack of other members mean all
 * behavior is inherited.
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
    public class DataGridNode : DiGridView<NodeVM>
    {
        public DataGridNode()
        {
        }
    }
}
