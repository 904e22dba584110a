/*
 * Grid control typed to PlateCheckLocalDeformationVM rows; its constructor only calls the base.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class PlateLdGridEditor : SyneLin.WsBase.Controls.DiGridView<PlateCheckLocalDeformationVM>
    {
        public PlateLdGridEditor() : base()
        {
        }
    }
}
