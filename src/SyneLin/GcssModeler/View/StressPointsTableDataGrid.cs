using SyneLin.GcssModeler.VM;
using SyneLin.WsBase.Controls;

namespace SyneLin.GcssModeler.View
{
    /// <summary>
    /// Interaction logic for StressPointsTableDataGrid
    /// </summary>
    public class StressPointsTableDataGrid : DiGridView<StressPointDataItemVM>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StressPointsTableDataGrid() : base()
        {
        }
    }
}
