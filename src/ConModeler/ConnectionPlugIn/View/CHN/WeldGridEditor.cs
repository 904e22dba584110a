using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for WeldCheckResDataVM.
    /// </summary>
    public class WeldGridEditor : DiGridView<WeldCheckResDataVM>
    {

    }
}
