/*
 * Code-behind for a user control that serves as a custom property-grid editor; it loads its XAML
 * content and passes focus requests on to the inner boolAsRadio element.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for BoolAsRadioControl.xaml
    /// </summary>
    public partial class BoolAsRadioControl : UserControl, ICustomPGEditorControl
    {
        public BoolAsRadioControl()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            boolAsRadio.Focus();
        }
    }
}
