/*
 * WPF code-behind for an ICustomPGEditorControl user control whose XAML declares the layout and
 * the isCheck element.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using CI.BasicTypes;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for LineSupportDataControl.xaml
	/// </summary>
	public partial class LineSupportDataControl : UserControl, ICustomPGEditorControl
    {
        public LineSupportDataControl()
        {
            InitializeComponent();
        }

        #region ICustomPGEditor Members

        public void SetFocus()
        {
            // Focus goes to isCheck, the field that InitializeComponent assigns from the XAML.
            isCheck.Focus();
        }

        #endregion
    }

  
}
