/*
 * Declares four grid controls for weld, concrete block and base plate shear results, each only
 * closing DiGridView over its row type.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    /// <summary>
    /// Also the row type of FatigueWeldGridEditor.
    /// </summary>
    public class WeldGridEditor : SyneLin.WsBase.Controls.DiGridView<WeldCheckResDataVM>
    {
        public WeldGridEditor() : base()
        {
        }
    }

    public class ConcreteBlockGridEditor : SyneLin.WsBase.Controls.DiGridView<ConcreteBlockCheckResDataVM>
    {
        public ConcreteBlockGridEditor() : base()
        {
        }
    }

    public class ShearResistanceGridEditor : SyneLin.WsBase.Controls.DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Binds the same BasePlateShearCheckResDataVM as ShearResistanceGridEditor, so only the type
    /// name separates them.
    /// </summary>
    public class ShearResistanceGridEditorInfo : SyneLin.WsBase.Controls.DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditorInfo() : base()
        {
        }
    }
}
