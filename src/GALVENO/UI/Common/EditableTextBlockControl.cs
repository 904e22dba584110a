using System.Windows.Controls;

namespace GALVENO.UI.Common
{
	/// <summary>Text box of a parameter panel whose edits the panel listens to.</summary>
	public class EditableTextBlockControl : TextBox
	{
	}
}
