/*
 * Closes DiGridEditor, not DiGridView, over LoadGroupVM; the constructor's single step hands this
 * instance to TelerikHelpers.DefaultGridEditorSkin.
 */
using SyneLin.Controls;
using SyneLin.OpenModel;
using System.Windows;
using SyneLin.WsBase;
using SyneLin.WsLibBlock2DData;
using SyneLin.WsBase.Controls;
using SyneLin.WsCommon.WpfControls;
using FrameModeler.ViewModels;

namespace FrameModeler.Controls
{
    public class DataGridLG : DiGridEditor<LoadGroupVM>
    {
        public DataGridLG()
        {
            TelerikHelpers.DefaultGridEditorSkin(this);
        }
    }
}
