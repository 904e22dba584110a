/*
 * Grid control over AnalysisCheckResDataVM rows, the same row type as AnalysisGridEditor.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class TotalCapacityGridEditor : SyneLin.WsBase.Controls.DiGridView<AnalysisCheckResDataVM>
    {
        public TotalCapacityGridEditor() : base()
        {
        }
    }
}
