/*
 * Grid control typed to BoltCheckResDataInfoVM rows, adding nothing to its base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class BoltGridEditorInfo : SyneLin.WsBase.Controls.DiGridView<BoltCheckResDataInfoVM>
    {
        public BoltGridEditorInfo() : base()
        {
        }
    }
}
