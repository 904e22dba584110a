/*
 * Closes DiGridView over LoadPoint2OnBeamVM, a separate row type from the one in
 * DataGridLoadPointOnBeamView; nothing beyond an empty constructor is added.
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
    public class DataGridLoadPoint2OnBeamView : DiGridView<LoadPoint2OnBeamVM>
    {
        public DataGridLoadPoint2OnBeamView()
        {
        }
    }
}
