/*
 * Closes DiGridView over WeldCheckResDataVM without adding any members.
 */
using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    public class FatigueWeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
    }
}
