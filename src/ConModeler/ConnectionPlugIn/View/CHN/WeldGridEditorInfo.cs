using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for WeldCheckResDataInfoVM.
    /// </summary>
    public class WeldGridEditorInfo : DiGridView<WeldCheckResDataInfoVM>
    {

    }
}
