/*
 * WPF code-behind for a property-grid editor control that loads its XAML layout and can move
 * keyboard focus to its typeA element.
 */
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for StirrupEndTypeControlACI.xaml
    /// </summary>
    public partial class StirrupEndTypeControlACI : UserControl, ICustomPGEditorControl
    {
        public StirrupEndTypeControlACI()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            // The result of Focus is not checked, so if typeA cannot take focus, focus stays where
            // it was.
            typeA.Focus();
        }
    }
}
