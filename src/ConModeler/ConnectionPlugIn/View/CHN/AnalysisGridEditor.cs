using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for AnalysisCheckResDataVM.
    /// </summary>
    public class AnalysisGridEditor : DiGridView<AnalysisCheckResDataVM>
    {

    }
}
