using SyneLin.GcssModeler.VM;
using SyneLin.WsBase.Controls;

namespace SyneLin.GcssModeler.View
{
    /// <summary>
    /// Interaction logic for CssComponentsTableDataGrid
    /// </summary>
    public class CssComponentsTableDataGrid : DiGridView<CSSComponentsTableItemVM>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CssComponentsTableDataGrid() : base()
        {
        }
    }
}
