/*
 * Closes DiGridView over LoadPointOnBeamVM; the class declares only an empty constructor, so every
 * behavior is inherited from the base.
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
    public class DataGridLoadPointOnBeamView : DiGridView<LoadPointOnBeamVM>
    {
        public DataGridLoadPointOnBeamView()
        {
        }
    }
}
