/*
 * Sets up property-grid editing for a steel box delta shape. The first Setup lists the shape's own
 * fields: the mirror flag, the geometry dimensions with length units and lower bounds, an
 * alignment choice, and an overlap whose visibility depends on that alignment. The second Setup
 * adds four numbered welds to the CSS model that wraps the shape. Alignment is edited through a
 * combobox built from the current enum value. Its setter turns the picked option's text back into
 * the enum and returns a changed copy through a with-expression.
 */
using System;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using SyneLin.Controls.CssControls;
using SyneLin.Common;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;
using System.Collections.Immutable;
using SyneLin.Messages.Messages.Base;
using PrideZa.PropertyGrid.Toolkit.ConditionalVisibility;
using PrideZa.PropertyGrid.Toolkit.Localization;
using PrideZa.PropertyGrid.Toolkit.ReconcilableCs;
using PrideZa.PropertyGrid.Toolkit.Translation;
using PrideZa.PropertyGrid.Toolkit.Validators;
using PrideZa.PropertyGrid.Types;
using SyneLin.WsLibCssService.Properties;
using PrideZa.PropertyGrid.Toolkit.Predefined;

namespace PrideZa.LibItemsInProjectEditor.Resources;

using Resources = SyneLin.WsLibCssService.Properties.Resources;

internal class ShapeSteelBoxDeltaResource : ICssShapeResourceEx<ShapeSteelBoxDelta>
{
    public void Setup(PGBuilder<ShapeSteelBoxDelta> builder)
    {
        builder.AddProperty(x => x.MirrorY)
            .WithGroup(SharedCssModelResource.GeneralGroup)
            .WithName(() => Resources.CssMirrorY)
            .WithTooltip(() => Resources.CssMirrorY);

        // Height and both flange widths use ShouldBeHigherThan with a localized message. The three
        // thicknesses use WithCssMinValueValidation. All six share the 0.001 bound.
        builder.AddProperty(x => x.WebHeight)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.Height)
            .WithTooltip(() => Resources.Height)
            .WithUnit(TypeUnit.Length)
            .ShouldBeHigherThan(x => 0.001, e => Resources.SmallHeight);

        builder.AddProperty(x => x.TopFlangeThickness)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.TopFlangeThickness)
            .WithTooltip(() => Resources.TopFlangeThickness)
            .WithUnit(TypeUnit.Length)
            .WithCssMinValueValidation(0.001);

        builder.AddProperty(x => x.TopFlangeWidth)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.TopFlangeWidth)
            .WithTooltip(() => Resources.TopFlangeWidth)
            .WithUnit(TypeUnit.Length)
            .ShouldBeHigherThan(x => 0.001, e => Resources.SmallWidth);

        builder.AddProperty(x => x.BottomFlangeThickness)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.BottomFlangeThickness)
            .WithTooltip(() => Resources.BottomFlangeThickness)
            .WithUnit(TypeUnit.Length)
            .WithCssMinValueValidation(0.001);

        builder.AddProperty(x => x.BottomFlangeWidth)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.BottomFlangeWidth)
            .WithTooltip(() => Resources.BottomFlangeWidth)
            .WithUnit(TypeUnit.Length)
            .ShouldBeHigherThan(x => 0.001, e => Resources.SmallWidth);

        builder.AddProperty(x => x.WebPlateThickness)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.WebThickness)
            .WithTooltip(() => Resources.WebThickness)
            .WithUnit(TypeUnit.Length)
            .WithCssMinValueValidation(0.001);

        // No validator is attached, so the grid places no bound on the web distance.
        builder.AddProperty(x => x.WebDistance)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.BottomFlangeWebDistance)
            .WithTooltip(() => Resources.BottomFlangeWebDistance)
            .WithUnit(TypeUnit.Length);

        // The getter wraps the enum in a combobox, so the setter must convert the combobox back
        // before it can store a value.
        builder.AddProperty(x => GetAlignmentCombobox(x.Alignment))
            .WithSetter((x, value) =>
            {
                if (value is ComboboxPropertyValue<object, string> combobox)
                {
                    // DisplayValue holds the enum member's ToString name, so parsing round-trips.
                    // For example, picking the option shown as "right" parses to
                    // BoxAlignment.right.
                    string? strValue = combobox.SelectedOption.DisplayValue;
                    if (strValue != null)
                    {
                        bool isParsed = Enum.TryParse(strValue, out ShapeSteelBoxDelta.BoxAlignment alignment);
                        if (isParsed)
                            return x with { Alignment = alignment };
                    }
                }
                // The shape comes back unchanged when the value is not a combobox, the display
                // text is null, or parsing fails. The edit is then dropped without an error.
                return x;
            }
            )

            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.Alignment)
            .WithTooltip(() => Resources.Alignment);

        // Overlap is hidden only for center alignment. It stays visible for left and right.
        builder.AddProperty(x => x.Overlap)
            .MakeHiddenWhen(x => x.Alignment == ShapeSteelBoxDelta.BoxAlignment.center, x => x.Shape)
            .WithGroup(SharedCssModelResource.GeometryGroup)
            .WithName(() => Resources.Overlap)
            .WithTooltip(() => Resources.Overlap)
            .WithUnit(TypeUnit.Length);

    }

    /// <summary>
    /// Builds the selected option from the current value and a fixed list of three choices, in the
    /// order center, left, right. A new enum member must be added to this list before the user can
    /// pick it.
    /// </summary>
    private static ComboboxPropertyValue<object, string> GetAlignmentCombobox(ShapeSteelBoxDelta.BoxAlignment boxAlignment)
    {
        ComboboxPropertyOption<object, string> selectedOption = new ComboboxPropertyOption<object, string>(boxAlignment, boxAlignment.ToString());
        ComboboxPropertyOption<object, string>[] options =
        [
            new ComboboxPropertyOption<object, string>(ShapeSteelBoxDelta.BoxAlignment.center, ShapeSteelBoxDelta.BoxAlignment.center.ToString()),
            new ComboboxPropertyOption<object, string>(ShapeSteelBoxDelta.BoxAlignment.left, ShapeSteelBoxDelta.BoxAlignment.left.ToString()),
            new ComboboxPropertyOption<object, string>(ShapeSteelBoxDelta.BoxAlignment.right, ShapeSteelBoxDelta.BoxAlignment.right.ToString()),
        ];
        return new ComboboxPropertyValue<object, string>(selectedOption, options);
    }

    /// <summary>
    /// Registers the welds on the CssModel wrapper rather than on the shape. Each weld has an
    /// index, a getter, and a setter that copies the model with only that weld replaced.
    /// </summary>
    public void Setup(PGBuilder<CssModel<ShapeSteelBoxDelta>> builder)
    {
        // Indices run 1 to 4: top flange left, top flange right, bottom flange left, bottom flange
        // right.
        builder.AddWeld(1,
                x => x.TopLeft,
                (x, y) => x with { TopLeft = y })
            .WithName(() => Resources.TopFlangeLeftWebWeld)
            .WithTooltip(() => Resources.TopFlangeLeftWebWeldTT);

        builder.AddWeld(2,
                x => x.TopRight,
                (x, y) => x with { TopRight = y })
            .WithName(() => Resources.TopFlangeRightWebWeld)
            .WithTooltip(() => Resources.TopFlangeRightWebWeldTT);

        builder.AddWeld(3,
                x => x.BottomLeft,
                (x, y) => x with { BottomLeft = y })
            .WithName(() => Resources.BottomFlangeLeftWebWeld)
            .WithTooltip(() => Resources.BottomFlangeLeftWebWeldTT);

        builder.AddWeld(4,
                x => x.BottomRight,
                (x, y) => x with { BottomRight = y })
            .WithName(() => Resources.BottomFlangeRightWebWeld)
            .WithTooltip(() => Resources.BottomFlangeRightWebWeldTT);
    }
}
