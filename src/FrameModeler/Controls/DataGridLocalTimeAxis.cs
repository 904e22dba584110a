/*
 * Closes DiGridView over LocalTimeAxisVM and declares only a constructor, whose empty body leaves
 * all setup to the generic base.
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
    public class DataGridLocalTimeAxis : DiGridView<LocalTimeAxisVM>
    {


        public DataGridLocalTimeAxis()
        {
        }
    }
}
