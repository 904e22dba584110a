/*
 * Closes DiGridView over UserDefForcesLoadCaseVM; an empty constructor is its only member, leaving
 * all behavior to the generic base class.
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
    public class DataGridUserDefinedForcesActLC : DiGridView<UserDefForcesLoadCaseVM>
    {
        public DataGridUserDefinedForcesActLC()
        {
        }
    }
}
