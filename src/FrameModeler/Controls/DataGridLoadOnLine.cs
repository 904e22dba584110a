/*
 * Its type argument is LoadLineOnBeamVM; DiGridView supplies all behavior, since the class adds
 * only an empty constructor.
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
    public class DataGridLoadOnLine : DiGridView<LoadLineOnBeamVM>
    {
        public DataGridLoadOnLine()
        {
        }
    }
}
