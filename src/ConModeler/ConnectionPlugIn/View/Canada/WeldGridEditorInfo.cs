/*
 * Grid control typed to WeldCheckResDataInfoVM rows, adding nothing to its base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class WeldGridEditorInfo : SyneLin.WsBase.Controls.DiGridView<WeldCheckResDataInfoVM>
    {
        public WeldGridEditorInfo() : base()
        {
        }
    }
}
