/*
 * WPF code-behind for an ICustomPGEditorControl user control; its XAML markup defines the layout
 * and the typeA element.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;
using CI.BasicTypes;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for KneeJointTypeControl.xaml
    /// </summary>
    public partial class KneeJointTypeControl : UserControl, ICustomPGEditorControl
    {
        public KneeJointTypeControl()
        {
            InitializeComponent();
        }
        #region ICustomPGEditor Members

        public void SetFocus()
        {
            // Hands keyboard focus to typeA, which is assigned during InitializeComponent.
            typeA.Focus();
        }

        #endregion    
    }
}
