/*
 * Declares five grid controls for fatigue results, each closing DiGridView over one row type with
 * an empty constructor.
 */
namespace ConModeler.ConnectionPlugIn.View.Canada
{
    /// <summary>
    /// Binds the same WeldCheckResDataVM row type as WeldGridEditor.
    /// </summary>
    public class FatigueWeldGridEditor : SyneLin.WsBase.Controls.DiGridView<WeldCheckResDataVM>
    {
        public FatigueWeldGridEditor() : base()
        {
        }
    }

    public class FatigueWeldSectionGridEditor : SyneLin.WsBase.Controls.DiGridView<FatigueCheckResDataVM>
    {
        public FatigueWeldSectionGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Uses the same row type as FatigueWeldSectionGridEditor, so only the class name tells the two
    /// apart.
    /// </summary>
    public class FatigueSectionsGridEditor : SyneLin.WsBase.Controls.DiGridView<FatigueCheckResDataVM>
    {
        public FatigueSectionsGridEditor() : base()
        {
        }
    }

    public class FatigueBoltGridEditor : SyneLin.WsBase.Controls.DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueBoltGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Shares FatigueBoltCheckResDataVM with FatigueBoltGridEditor, so the two differ only by type
    /// name.
    /// </summary>
    public class FatigueAnchorGridEditor : SyneLin.WsBase.Controls.DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueAnchorGridEditor() : base()
        {
        }
    }
}
