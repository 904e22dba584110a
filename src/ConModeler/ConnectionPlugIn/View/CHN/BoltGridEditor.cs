using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for BoltCheckResDataVM.
    /// </summary>
    public class BoltGridEditor : DiGridView<BoltCheckResDataVM>
    {

    }

    /// <summary>
    /// GridEditor for BoltCheckResDataTimberVM.
    /// </summary>
    public class BoltTimberGridEditor : DiGridView<BoltCheckResDataTimberVM>
    {

    }

    /// <summary>
    /// GridEditor for BoltCheckResDataInfoVM.
    /// </summary>
    public class BoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {

    }
}
