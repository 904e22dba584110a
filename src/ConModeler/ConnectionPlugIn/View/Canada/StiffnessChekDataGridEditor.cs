/*
 * Declares two grid controls that both bind StiffnessChekDataVM rows, with no members beyond their
 * empty constructors.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class StiffnessChekDataGridEditor : SyneLin.WsBase.Controls.DiGridView<StiffnessChekDataVM>
    {
        public StiffnessChekDataGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Differs from StiffnessChekDataGridEditor only by its class name.
    /// </summary>
    public class StiffnessAxialChekDataGridEditor : SyneLin.WsBase.Controls.DiGridView<StiffnessChekDataVM>
    {
        public StiffnessAxialChekDataGridEditor() : base()
        {
        }
    }
}
