/*
 * User control for ICustomPGEditorControl whose SetFocus puts keyboard focus on its ruleString
 * element.
 */
using SyneLin.Controls.PropertyGrid.Editors;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for CombinationDataPropertyEditor.xaml
	/// </summary>
	public partial class CombinationDataPropertyEditor : UserControl, ICustomPGEditorControl
	{ 

		public CombinationDataPropertyEditor()
		{
			// Builds the XAML tree, so ruleString exists before SetFocus reaches it.
			InitializeComponent();
		}

		public void SetFocus()
		{
			bool result = ruleString.Focus();
		}
	}
}
