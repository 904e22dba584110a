/*
 * Editor control for a property grid: it builds its XAML content and, on SetFocus, sends keyboard
 * focus to the userValue element.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for DiameterOfMandrelControl.xaml
    /// </summary>
    public partial class DiameterOfMandrelControl : UserControl, ICustomPGEditorControl
    {
        public DiameterOfMandrelControl()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            // WPF's Focus returns false when the element is not focusable, visible or enabled, so
            // focus may not move.
            bool b = userValue.Focus();
        }
    }
}
