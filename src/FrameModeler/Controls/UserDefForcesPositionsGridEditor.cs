/*
 * Closes DiGridEditor over UserDefForcesPositionVM; as in DataGridLG and DataGridUserLG, the
 * constructor's single step passes this instance to TelerikHelpers.DefaultGridEditorSkin.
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
    public class UserDefForcesPositionsGridEditor : DiGridEditor<UserDefForcesPositionVM>
    {
        public UserDefForcesPositionsGridEditor()
        {
            TelerikHelpers.DefaultGridEditorSkin(this);
        }
    }
}
