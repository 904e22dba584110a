/*
 * Closes DiGridView over LoadUniformOnBeamVM; with just an empty constructor, the class
 * contributes no behavior beyond that base type.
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
    public class DataGridUniformLoadOnLine : DiGridView<LoadUniformOnBeamVM>
    {
        public DataGridUniformLoadOnLine()
        {
        }
    }
}
