/*
 * Declares two DiGridView subclasses, both closed over BasePlateShearCheckResDataVM and adding no
 * members.
 */
using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for BasePlateShearCheckResDataVM.
    /// </summary>
    public class ShearResistanceGridEditor : DiGridView<BasePlateShearCheckResDataVM>
    {

    }
    /// <summary>
    /// Uses the same item type as ShearResistanceGridEditor above.
    /// </summary>
    public class ShearResistanceGridEditorInfo : DiGridView<BasePlateShearCheckResDataVM>
    {

    }
}
