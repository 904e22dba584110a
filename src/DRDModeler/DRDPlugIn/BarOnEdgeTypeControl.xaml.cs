/*
 * Property-grid editor control whose SetFocus hands keyboard focus to the wholeLength element
 * declared in its XAML.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for BarOnEdgeTypeControl.xaml
    /// </summary>
    public partial class BarOnEdgeTypeControl : UserControl, ICustomPGEditorControl
    {
        public BarOnEdgeTypeControl()
        {
            // Creates the named XAML elements, so SetFocus must not be called before the
            // constructor finishes.
            InitializeComponent();
        }

        public void SetFocus()
        {
            bool b = wholeLength.Focus();
        }
    }
}
