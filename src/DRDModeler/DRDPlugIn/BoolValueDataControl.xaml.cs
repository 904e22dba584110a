/*
 * WPF code-behind for an ICustomPGEditorControl user control; its layout lives in the matching
 * XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using CI.BasicTypes;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for BoolValueDataControl.xaml
    /// </summary>
    public partial class BoolValueDataControl : UserControl, ICustomPGEditorControl
    {
        public BoolValueDataControl()
        {
            InitializeComponent();
        }

        #region ICustomPGEditor Members

        public void SetFocus()
        {
            // Moves keyboard focus to isCheck, a field that InitializeComponent creates from the
            // XAML.
            isCheck.Focus();
        }

        #endregion
    }

   
}
