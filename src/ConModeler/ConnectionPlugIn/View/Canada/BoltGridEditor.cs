/*
 * Declares two grid controls, one bound to BoltCheckResDataVM rows and one to
 * BoltCheckResDataTimberVM rows, each adding nothing beyond its base constructor.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class BoltGridEditor : SyneLin.WsBase.Controls.DiGridView<BoltCheckResDataVM>
    {
        public BoltGridEditor() : base()
        {
        }
    }

    public class BoltTimberGridEditor : SyneLin.WsBase.Controls.DiGridView<BoltCheckResDataTimberVM>
    {
        public BoltTimberGridEditor() : base()
        {
        }
    }
}
