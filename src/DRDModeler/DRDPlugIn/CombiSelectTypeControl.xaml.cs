/*
 * User control for ICustomPGEditorControl whose SetFocus moves keyboard focus to its boolAsRadio
 * element.
 */
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for CombiSelectTypeControl.xaml
	/// </summary>
	public partial class CombiSelectTypeControl : UserControl, ICustomPGEditorControl
	{
		public CombiSelectTypeControl()
		{
			// Must run first, since it creates boolAsRadio from the XAML for SetFocus.
			InitializeComponent();
		}


		public void SetFocus()
		{
			bool result = boolAsRadio.Focus();
		}
	}
}
