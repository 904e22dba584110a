/*
 * Grid control typed to BucklingChekDataVM rows; its constructor only calls the base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class BucklingChekDataGridEditor : SyneLin.WsBase.Controls.DiGridView<BucklingChekDataVM>
    {
        public BucklingChekDataGridEditor() : base()
        {
        }
    }
}
