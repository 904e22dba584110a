/*
 * WPF code-behind for an ICustomPGEditorControl user control whose layout, including the typeA
 * element, is defined in the matching XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using CI.BasicTypes;


namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for FrameJointTypeControl.xaml
    /// </summary>
    public partial class FrameJointTypeControl : UserControl, ICustomPGEditorControl
    {
        #region Constructors

        public FrameJointTypeControl()
        {
            // Builds the XAML element tree and assigns typeA, which SetFocus depends on.
            this.InitializeComponent();
        }

        #endregion Constructors

        #region ICustomPGEditor Members

        public void SetFocus()
        {
            typeA.Focus();
        }

        #endregion ICustomPGEditor Members
    }
}
