/*
 * Grid control typed to SummaryCheckResDataVM rows, adding nothing to its base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class SummaryGridEditor : SyneLin.WsBase.Controls.DiGridView<SummaryCheckResDataVM>
    {
        public SummaryGridEditor() : base()
        {
        }
    }
}
