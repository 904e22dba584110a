/*
 * Supplies a Telerik grid column whose cells are text boxes, built from a XAML string parsed at
 * runtime. The constructor builds one cell template per column instance. The template binds the
 * box text two-way to the whole row item and validates each keystroke with two rules. Colours come
 * from the row's BgColor and FgColor, and editability comes from BgEditable. A validation error
 * overrides those colours with error brushes.
 */
using SyneLin.GcssModeler.Res;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Controls.CommonVM;
using ccd=CI.CommonUI.ColorControlDarkLight;
using ccl=CI.CommonUI.ColorControlLight;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls;

namespace SyneLin.GcssModeler.View
{
    /// <summary>
    /// Custom GridViewColumn for editing MeshSize
    /// </summary>
    public class MeshSizeGridViewColumn : GridViewBoundColumnBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MeshSizeGridViewColumn() : base()
        {
            // The template is rebuilt and parsed for each new column instance.
            this.CellTemplate = CreateMeshSizeCellTemplate();
            // The column itself is editable; per-cell read-only state is decided inside the
            // template from BgEditable.
            this.IsReadOnly = false;
            this.IsResizable = false;
        }

        /// <summary>
        /// Builds the markup as text, then parses it. Interpolated constants are pasted in as plain
        /// text, so each must render as a valid XAML attribute value. Doubled braces such as
        /// {{x:Type TextBox}} come out as single braces, which yields markup extensions.
        /// </summary>
        private static DataTemplate CreateMeshSizeCellTemplate()
        {
            System.Text.StringBuilder returnText = new System.Text.StringBuilder();

            // The presentation namespace is the default, and the x: namespace is needed for x:Key,
            // x:Name and x:Type below.
            returnText.Append($@"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>");
            // The name PART_TextBox lets the DataTrigger further down bind to this box's own
            // IsReadOnly through ElementName.
            returnText.Append("<TextBox BorderThickness='4' x:Name='PART_TextBox'>");

            returnText.Append("<TextBox.Resources >");
            // Path='.' binds to the whole DataContext, the row item, rather than to one property.
            // PropertyChanged pushes and validates on every keystroke instead of on focus loss.
            // The only setter that applies this binding is the Text setter inside the error
            // trigger.
            returnText.Append($@"<Binding x:Key='textBinding' Path='.'  UpdateSourceTrigger='PropertyChanged' Mode='TwoWay'>");
            returnText.Append($@"<Binding.ValidationRules>");
            // ConvertedProposedValue runs this rule after the text is converted to the source
            // type. The next rule keeps the default step, so WPF runs it first, on the raw text.
            returnText.Append("<SyneLin.WsBase.Controls.Field.ui.ExceptionValidationRule ValidatesOnExceptions='True' ValidatesOnDataErrors='False' ValidationStep='ConvertedProposedValue'/>");
            returnText.Append("<SyneLin.GcssModeler.View.MeshSizeGridViewColumnValidationRule ValidatesOnExceptions='True'  ValidatesOnDataErrors='False'/>");
            returnText.Append("</Binding.ValidationRules>");
            returnText.Append("</Binding>");

            // These two named bindings feed the SolidColorBinding background and foreground
            // setters near the end of the style.
            returnText.Append($@"<Binding x:Key='bgColorBinding' Path='{nameof(DataGridCellVM.BgColor)}' />");
            returnText.Append($@"<Binding x:Key='fgColorBinding' Path='{nameof(DataGridCellVM.FgColor)}' />");
            returnText.Append("</TextBox.Resources >");

            returnText.Append($"<TextBox.Style>");
            returnText.Append($@"<Style TargetType='{{x:Type TextBox}}'>");
            returnText.Append($@"<Style.Triggers > ");
            // While validation fails, the box shows the error colours and stays editable.
            // Because of that, the tooltip trigger below, which needs IsReadOnly to be False,
            // still applies while the error lasts.
            returnText.Append($@"<Trigger Property='Validation.HasError' Value='true'>");
            // The error brushes come from the dark/light colour set.
            returnText.Append($@"<Setter Property='BorderBrush' Value='{ccd.BG_ERROR_BRUSH}'/>");
            returnText.Append($@"<Setter Property='Background' Value='{ccd.BG_ERROR_BRUSH}'/>");
            returnText.Append($@"<Setter Property='Text' Value='{{StaticResource textBinding}}'/>");
            returnText.Append($@"<Setter Property='IsReadOnly' Value='False'/>");
            returnText.Append($@"<Setter Property='FontWeight' Value='Normal'/>");
            returnText.Append($@"<Setter Property='Foreground' Value='{ccd.FG_ERROR_BRUSH}'/>");
            returnText.Append($@"</Trigger>");
            // The tooltip is attached only while the box is editable.
            returnText.Append($@"<DataTrigger Binding='{{Binding ElementName=PART_TextBox, Path=IsReadOnly}}' Value='False'>");
            returnText.Append($@"<Setter Property='ToolTip'>");
            returnText.Append($@"<Setter.Value>");
            // The tooltip sits 2 units right of and below its target. On opening it fades from
            // opacity 0 to 1 over 0.4 s, and AccelerationRatio 1 makes it start slow and speed up.
            returnText.Append($@"<ToolTip PlacementTarget='{{Binding}}' Placement='Relative' HorizontalOffset='2' VerticalOffset='2' >");
            returnText.Append($@"<ToolTip.Triggers>");
            returnText.Append($@"<EventTrigger RoutedEvent='ToolTip.Opened'>");
            returnText.Append($@"<EventTrigger.Actions>");
            returnText.Append($@"<BeginStoryboard>");
            returnText.Append($@"<Storyboard>");
            returnText.Append($@"<DoubleAnimation Storyboard.TargetProperty='Opacity' From='0' To='1' Duration='0:0:0.4' AccelerationRatio='1' />");
            returnText.Append($@"</Storyboard>");
            returnText.Append($@"</BeginStoryboard>");
            returnText.Append($@"</EventTrigger.Actions>");
            returnText.Append($@"</EventTrigger>");
            returnText.Append($@"</ToolTip.Triggers>");
            returnText.Append($@"<ToolTip.Style>");
            returnText.Append($@"<Style TargetType='ToolTip'>");
            returnText.Append($@"<Style.Triggers>");
            // The plain bordered template applies only while the tooltip itself has no validation
            // error; otherwise the default ToolTip template is used.
            returnText.Append($@"<Trigger Property='Validation.HasError' Value='false'>");
            returnText.Append($@"<Setter Property='Template'>");
            returnText.Append($@"<Setter.Value>");
            returnText.Append($@"<ControlTemplate TargetType='ToolTip'>");
            returnText.Append($@"<Border Background='{ccl.POPUP_BUT_ACTIVE_BRUSH}' BorderBrush='{ccl.POPUP_BORDER_BRUSH}' BorderThickness='1' CornerRadius='0' Padding='4'>");
            // Shows the tooltip's own Tag, read through TemplatedParent.
            returnText.Append($@"<TextBlock Text='{{Binding Tag, RelativeSource ={{RelativeSource TemplatedParent}}}}' FontSize='{ConstantsSvcPropPnl.BASIC_FONT_SIZE}' Width='Auto' Height='Auto' />");
            returnText.Append($@"</Border>");
            returnText.Append($@"</ControlTemplate>");
            returnText.Append($@"</Setter.Value>");
            returnText.Append($@"</Setter>");
            returnText.Append($@"</Trigger>");
            returnText.Append($@"</Style.Triggers>");
            returnText.Append($@"</Style>");
            returnText.Append($@"</ToolTip.Style>");
            returnText.Append($@"</ToolTip>");
            returnText.Append($@"</Setter.Value>");
            returnText.Append($@"</Setter>");
            returnText.Append($@"</DataTrigger>");
            returnText.Append($@"</Style.Triggers >");
            // These base setters apply whenever no trigger is active; the error trigger's setters
            // replace them.
            returnText.Append($@"<Setter Property='VerticalAlignment' Value='Center' />");
            returnText.Append($@"<Setter Property='HorizontalAlignment' Value='Left' />");
            returnText.Append($@"<Setter Property='FontSize' Value='{ConstantsSvcPropPnl.BASIC_FONT_SIZE}'/>");
            returnText.Append($@"<Setter Property='FontFamily' Value='{ConstantsGECR.NORMAL_FONT_FAMILY}'/>");
            returnText.Append($@"<Setter Property='VerticalContentAlignment' Value='Center' />");
            // This is the normal border colour, which the error trigger swaps for the error brush.
            returnText.Append($@"<Setter Property='BorderBrush' Value='{CtcWpf.COLOR_BACK_BORDER_NORMAL}' />");

            // Editability follows BgEditable, inverted, so a row with BgEditable false is
            // read-only. The error trigger above keeps the box editable regardless of this.
            returnText.Append($@"<Setter Property='IsReadOnly' Value='{{Binding BgEditable, Converter={{x:Static converters:BoolNegationConverter.Neg}}}}' />");
            returnText.Append($@"<Setter Property='Background'>");
            returnText.Append($@"<Setter.Value>");
            // The background colour is taken from the row's BgColor through the bgColorBinding
            // resource.
            returnText.Append($@"<SolidColorBinding Binding='{{StaticResource bgColorBinding}}'/>");
            returnText.Append($@"</Setter.Value>");
            returnText.Append($@"</Setter>");

            returnText.Append($@"<Setter Property='Foreground'>");
            returnText.Append($@"<Setter.Value>");
            returnText.Append($@"<SolidColorBinding Binding='{{StaticResource fgColorBinding}}'/>");
            returnText.Append($@"</Setter.Value>");
            returnText.Append($@"</Setter>");
            returnText.Append($@"</Style>");
            returnText.Append("</TextBox.Style>");
            returnText.Append("</TextBox>");
            returnText.Append("</DataTemplate>");

            // Parsing happens inside the constructor call, so malformed markup throws a
            // XamlParseException when the column is created.
            return (DataTemplate)XamlReader.Parse(returnText.ToString());
        }
    }
}
