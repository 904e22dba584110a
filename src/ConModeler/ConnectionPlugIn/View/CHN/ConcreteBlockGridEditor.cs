using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for ConcreteBlockCheckResDataVM.
    /// </summary>
    public class ConcreteBlockGridEditor : DiGridView<ConcreteBlockCheckResDataVM>
    {

    }
}
