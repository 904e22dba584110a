using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for SummaryCheckResDataVM.
    /// </summary>
    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM>
    {

    }
}
