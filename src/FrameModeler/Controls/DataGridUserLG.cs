/*
 * Closes DiGridEditor over UserTypeOfBridgeVM and, like DataGridLG, hands itself to
 * TelerikHelpers.DefaultGridEditorSkin as its one constructor step.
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
    public class DataGridUserLG : DiGridEditor<UserTypeOfBridgeVM>
    {
        public DataGridUserLG()
        {
            TelerikHelpers.DefaultGridEditorSkin(this);
        }
    }

}
