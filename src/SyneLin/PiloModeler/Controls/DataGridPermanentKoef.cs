/*
 * DiGridView specialised for PermanentKoefVM items; it adds nothing beyond an empty constructor.
 */
namespace SyneLin.PiloModeler.Controls
{
   public class DataGridPermanentKoef : SyneLin.WsBase.Controls.DiGridView<PermanentKoefVM>
    {
        public DataGridPermanentKoef()
        {
        }
    }
}
