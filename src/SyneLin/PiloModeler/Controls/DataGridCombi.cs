/*
 * DiGridView specialised for CombiVM items; it adds nothing beyond an empty constructor.
 */
using SyneLin.WsBase.Controls;

namespace SyneLin.PiloModeler.Controls
{
    public class DataGridCombi : SyneLin.WsBase.Controls.DiGridView<CombiVM>
    {
        public DataGridCombi()
        {
        }
    }
}
