/*
 * WPF user control code-behind whose constructor just loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn._04_Check.View.EN
{
    /// <summary>
    /// Interaction logic for ULSStrengthTabControl.xaml
    /// </summary>
    public partial class ULSStrengthTabControl : UserControl
    {
        public ULSStrengthTabControl()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
