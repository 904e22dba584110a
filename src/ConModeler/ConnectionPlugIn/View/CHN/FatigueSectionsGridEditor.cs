/*
 * Closes DiGridView over FatigueCheckResDataVM without adding any members.
 */
using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    public class FatigueSectionsGridEditor : DiGridView<FatigueCheckResDataVM>
    {
    }
}
