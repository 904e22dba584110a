/*
 * DiGridView specialised for LoadCaseVM items; it adds nothing beyond an empty constructor.
 */
using SyneLin.WsBase.Controls;

namespace SyneLin.PiloModeler.Controls
{
    public class DataGridLoadCase : SyneLin.WsBase.Controls.DiGridView<LoadCaseVM>
    {
        public DataGridLoadCase()
        {
        }
    }
}
