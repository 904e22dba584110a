/*
 * Code-behind for a property-grid editor whose XAML is loaded on construction and whose SetFocus
 * targets the inputLength element.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for InclinedReinfBarTypeControl.xaml
    /// </summary>
    public partial class InclinedReinfBarTypeControl : UserControl, ICustomPGEditorControl
    {
        public InclinedReinfBarTypeControl()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            // Returns false rather than throwing when inputLength cannot take focus, for example
            // before the control is shown.
            bool b = inputLength.Focus();
        }
    }
}
