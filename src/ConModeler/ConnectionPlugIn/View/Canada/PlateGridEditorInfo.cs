/*
 * Grid control typed to PlateCheckResDataInfoVM rows, adding nothing to its base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class PlateGridEditorInfo : SyneLin.WsBase.Controls.DiGridView<PlateCheckResDataInfoVM>
    {
        public PlateGridEditorInfo() : base()
        {
        }
    }
}
