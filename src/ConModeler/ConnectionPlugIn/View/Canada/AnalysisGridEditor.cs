/*
 * Grid control whose rows are bound to the AnalysisCheckResDataVM type.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class AnalysisGridEditor : SyneLin.WsBase.Controls.DiGridView<AnalysisCheckResDataVM>
    {
        public AnalysisGridEditor() : base()
        {
        }
    }
}
