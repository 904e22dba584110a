/*
 * Closes DiGridView over LoadInNodeVM; no members are added, and the empty constructor leaves all
 * configuration to the generic base.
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
    public class DataGridLoadInNode : DiGridView<LoadInNodeVM>
    {
        public DataGridLoadInNode()
        {
        }
    }
}
