/*
 * User control LongReinfEndTypeControlACI, implementing ICustomPGEditorControl, whose SetFocus
 * moves keyboard focus to its typeC element.
 */
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for LongReinfEndTypeControlACI.xaml
	/// </summary>
	public partial class LongReinfEndTypeControlACI : UserControl, ICustomPGEditorControl
	{
		public LongReinfEndTypeControlACI()
		{
			InitializeComponent();
		}

		#region ICustomPGEditorControl Members

		public void SetFocus()
		{
			// WPF grants focus only if typeC is focusable, enabled and visible; otherwise Focus
			// returns false.
			bool result = typeC.Focus();
		}
		#endregion
	}
}
