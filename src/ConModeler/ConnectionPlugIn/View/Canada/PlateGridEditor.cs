/*
 * Grid control typed to PlateCheckResDataVM rows, adding nothing to its base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class PlateGridEditor : SyneLin.WsBase.Controls.DiGridView<PlateCheckResDataVM>
    {
        public PlateGridEditor() : base()
        {
        }
    }
}
