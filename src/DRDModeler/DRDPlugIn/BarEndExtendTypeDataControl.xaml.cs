/*
 * WPF code-behind for a property-grid editor control: the constructor loads its XAML layout, and
 * SetFocus passes keyboard focus to one named element.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for BarEndExtendTypeDataControl.xaml
    /// </summary>
    public partial class BarEndExtendTypeDataControl : UserControl, ICustomPGEditorControl
    {
        public BarEndExtendTypeDataControl()
        {
            InitializeComponent();
        }
        public void SetFocus()
        {
            // Needs InitializeComponent to have run first, because the named field is only set
            // when the XAML is loaded.
            bool b = no.Focus();
        }
    }
}
