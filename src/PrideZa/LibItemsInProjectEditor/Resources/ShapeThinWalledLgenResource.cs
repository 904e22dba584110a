/*
 * Sets up the property-grid rows for the general L shape: mirror flags for Y and Z, two leg
 * lengths, a thickness, an opening angle and an inner radius. Each row chains a group, a localized
 * name and tooltip, a unit and, for most rows, a check onto the builder passed to Setup. Distances
 * get a 0.001 floor, and Angle is bounded by 0 and Math.PI.
 */
using System;
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Resources = SyneLin.WsLibCssService.Properties.Resources;

    internal class ShapeThinWalledLgenResource : ICssShapeResource<ShapeThinWalledLgen>
    {
        public void Setup(PGBuilder<ShapeThinWalledLgen> builder)
        {
            // MirrorY and MirrorZ are plain flags in the general group, with no unit or check.
            builder.AddProperty(x => x.MirrorY)
    .WithGroup(SharedCssModelResource.GeneralGroup)
    .WithName(() => Resources.CssMirrorY)
    .WithTooltip(() => Resources.CssMirrorY);

            builder.AddProperty(x => x.MirrorZ)
                .WithGroup(SharedCssModelResource.GeneralGroup)
                .WithName(() => Resources.CssMirrorZ)
                .WithTooltip(() => Resources.CssMirrorZ);

            // Height and Width are labelled as the vertical and horizontal leg lengths rather than
            // as height and width.
            builder.AddProperty(x => x.Height)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.VerticalLegLength)
                .WithTooltip(() => Resources.VerticalLegLength)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            builder.AddProperty(x => x.Width)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.HorizontalLegLength)
                .WithTooltip(() => Resources.HorizontalLegLength)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            builder.AddProperty(x => x.Thickness)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Thickness)
                .WithTooltip(() => Resources.Thickness)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            // Angle is kept between 0 and Math.PI, that is 0° to 180° in radians, with both bounds
            // given through the angle unit. Each bound comes from a lambda that ignores the shape,
            // so unlike Lip in the C shapes the limits do not depend on other rows.
            builder.AddProperty(x => x.Angle)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Angle)
                .WithTooltip(() => Resources.Angle)
                .WithUnit(TypeUnit.Angle)
                .CssShouldBeGreaterThan(_ => 0, false, Units.Angle)
                .CssShouldBeLessThan(_ => Math.PI, false, Units.Angle);

            // The Radius property is labelled InnerRadius in the grid.
            builder.AddProperty(x => x.Radius)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.InnerRadius)
                .WithTooltip(() => Resources.InnerRadius)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);
        }
    }
}
