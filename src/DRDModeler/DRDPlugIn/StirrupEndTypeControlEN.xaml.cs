/*
 * Property-grid editor control that builds its XAML content on construction, and whose SetFocus
 * moves keyboard focus to the typeA element.
 */
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for StirrupEndTypeControlEN.xaml
    /// </summary>
    public partial class StirrupEndTypeControlEN : UserControl, ICustomPGEditorControl
    {
        public StirrupEndTypeControlEN()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            // Depends on typeA having been created by InitializeComponent; Focus returns false if
            // the element is not yet visible or focusable.
            bool b = typeA.Focus();
        }
    }
}
