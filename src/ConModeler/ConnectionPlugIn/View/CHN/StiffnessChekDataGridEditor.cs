using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for StiffnessChekDataVM.
    /// </summary>
    public class StiffnessChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {

    }

    /// <summary>
    /// GridEditor for StiffnessChekDataVM.
    /// </summary>
    public class StiffnessAxialChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {

    }
}
