/*
 * Builds WPF tooltips: a header DataTemplate parsed from XAML markup for DataGrid columns, applied
 * only when text is given, and a wrapping TextBlock tooltip attached directly to any element.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GALVENO.IDALibData
{
    public static class ControlUtil
    {
        public static DataTemplate TooltipTemplate(string tooltip)
        {
            // Escaping keeps quotes or angle brackets in the tooltip from breaking the XAML
            // attribute; the header text itself comes from the binding.
            string markup =
                @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
						<TextBlock Text=""{Binding}"" FontWeight=""Bold"">
							<ToolTipService.ToolTip>
								<TextBlock TextWrapping=""Wrap"" Width=""Auto"" MaxWidth=""320"" Text=""" +
                    SecurityElement.Escape(tooltip) + @"""/>
							</ToolTipService.ToolTip>
						</TextBlock> 
					</DataTemplate>";
            return XamlReader.Parse(markup) as DataTemplate;
        }

        public static void UpdateToolTip(DataGridColumn column, string toolTip)
        {
            // A null or empty tooltip leaves the column's existing header template unchanged.
            if (!string.IsNullOrEmpty(toolTip))
            {
                column.HeaderTemplate = TooltipTemplate(toolTip);
            }
        }

        /// <summary>
        /// Creates a tooltip with word wrapping for long descriptions.
        /// </summary>
        /// <param name="element">The WPF element.</param>
        /// <param name="text">The text of tooltip.</param>
        /// <param name="width">The width of tooltip description.</param>
        public static void SetToolTipWrapping(DependencyObject element, string text, double width = 320)
        {
            // Wrap combined with MaxWidth breaks long text into lines instead of one wide strip.
            var textboxToolTip = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = width,
                Text = text
            };

            ToolTipService.SetToolTip(element, textboxToolTip);
        }
    }
}
