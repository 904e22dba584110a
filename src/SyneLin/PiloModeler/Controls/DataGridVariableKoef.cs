/*
 * DiGridView specialised for VariableKoefVM items; it adds nothing of its own beyond an empty
 * constructor.
 */
using SyneLin.WsBase.Controls;

namespace SyneLin.PiloModeler.Controls
{
    public class DataGridVariableKoef : SyneLin.WsBase.Controls.DiGridView<VariableKoefVM>
    {
        public DataGridVariableKoef()
        {
        }
    }
}
