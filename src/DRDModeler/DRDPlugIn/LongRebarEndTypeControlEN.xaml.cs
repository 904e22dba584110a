/*
 * Editor control for a property grid that loads its XAML and, when asked, gives keyboard focus to
 * the typeA element.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for LongRebarEndTypeControlEN.xaml
    /// </summary>
    public partial class LongReinfEndTypeControlEN : UserControl, ICustomPGEditorControl
    {
        public LongReinfEndTypeControlEN()
        {
            // Sets up typeA and the rest of the XAML tree; calling SetFocus before this would find
            // typeA null.
            InitializeComponent();
        }

        public void SetFocus()
        {
            bool b = typeA.Focus();
        }
    }
}
