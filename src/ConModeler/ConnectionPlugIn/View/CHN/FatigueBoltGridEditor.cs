/*
 * Closes DiGridView over FatigueBoltCheckResDataVM without adding any members.
 */
using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    public class FatigueBoltGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
    }
}
