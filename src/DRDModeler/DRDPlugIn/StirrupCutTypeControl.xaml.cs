/*
 * Property-grid editor for a stirrup cut type; SetFocus gives keyboard focus to the oneCut element
 * created by InitializeComponent.
 */
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for StirrupCutTypeControl.xaml
    /// </summary>
    public partial class StirrupCutTypeControl : UserControl, ICustomPGEditorControl
    {
        #region Constructors

        public StirrupCutTypeControl()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        public void SetFocus()
        {
            oneCut.Focus();
        }

        #endregion Methods
    }
}
