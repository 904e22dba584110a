using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for BucklingChekDataVM.
    /// </summary>
    public class BucklingChekDataGridEditor : DiGridView<BucklingChekDataVM>
    {

    }

}
