/*
 * Extension method that hides a named part of a control's template by collapsing it, and does
 * nothing if the part is not found.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrideZa
{
	internal static class UIHelper
	{
		public static void CollapseUIElement(this Control control, string partName)
		{
			var toCollapse = (UIElement)control.Template.FindName(partName, control);
			if (toCollapse != null)
				toCollapse.Visibility = Visibility.Collapsed;
		}
	}
}
