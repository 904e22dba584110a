/*
 * Closes DiGridView over LoadCaseVM; the class has an empty constructor and no other members, so
 * the base supplies everything.
 */
using SyneLin.Controls;
using SyneLin.OpenModel;
using System.Windows;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsCommon.WpfControls;
using FrameModeler.ViewModels;

namespace FrameModeler.Controls
{
    public class DataGridLC : DiGridView<LoadCaseVM>
    {
        public DataGridLC()
        {
        }
    }
}
