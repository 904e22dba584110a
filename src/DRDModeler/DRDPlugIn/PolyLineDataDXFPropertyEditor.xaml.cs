using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for PolyLineDataDXFPropertyEditor.xaml
	/// </summary>
	public partial class PolyLineDataDXFPropertyEditor : UserControl, ICustomPGEditorControl
	{
		// param btnContent is not longer supported - set Tag property instead
		public PolyLineDataDXFPropertyEditor(string btnContent = null)
		{
			InitializeComponent();

			// Null or empty keeps the edit button content unchanged; the drawing import button is
			// never touched here.
			if (!string.IsNullOrEmpty(btnContent))
			{
				edit_btn.Content = btnContent;
			}
			
		}

		public void SetFocus()
		{
			// Only the edit button receives focus, never the import button next to it.
			bool result = edit_btn.Focus();
		}
	}
}
