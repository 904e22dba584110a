/*
 * Declares two data grid controls, each a DiGridView bound to its own view-model type.
 */
using DRDModeler.PlugIn;
using SyneLin.WsBase.Controls;

namespace DRDModeler.View
{
    public class DRDesignDataGrid : DiGridView<MainDataVM>
    {
        public DRDesignDataGrid()
        {
        }
    }

    public class MemberDataGrid : DiGridView<MemberDataVM>
    {
        public MemberDataGrid()
        {
        }
    }
}
