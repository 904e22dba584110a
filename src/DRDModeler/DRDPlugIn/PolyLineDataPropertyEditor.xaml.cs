using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for PolyLineDataPropertyEditor.xaml
	/// </summary>
	public partial class PolyLineDataPropertyEditor : UserControl, ICustomPGEditorControl
	{
		// param btnContent is not longer supported - set Tag property instead
		public PolyLineDataPropertyEditor(string btnContent = null)
		{
			InitializeComponent();

			// Null or empty leaves the button content unset, so content supplied through the Tag
			// property or XAML stays in place.
			if (!string.IsNullOrEmpty(btnContent))
			{
				btn.Content = btnContent;
			}
		}

		public void SetFocus()
		{
			// Focus returns false when the button cannot take focus; the result is ignored.
			bool result = btn.Focus();
		}
	}
}
