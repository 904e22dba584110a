/*
 * WPF code-behind for an ICustomPGEditorControl user control; its XAML markup declares the layout
 * and the focusable typeA element.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using CI.BasicTypes;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for LiftingAnchorTypeControl.xaml
    /// </summary>
    public partial class LiftingAnchorTypeControl : UserControl, ICustomPGEditorControl
    {
        public LiftingAnchorTypeControl()
        {
            // Loads the markup; typeA stays unassigned until this runs.
            InitializeComponent(); 
        }
        #region ICustomPGEditor Members

        public void SetFocus()
        {
            typeA.Focus();
        }

        #endregion    
    }
}
