/*
 * Sets up the property-grid rows for a general thin-walled shape: Thickness and Radius with a
 * 0.001 floor, and an editable centerline. The centerline row shows a ThinWalledSectCenterline
 * built from the shape. Its setter converts the edited polyline back into the shape's own type and
 * returns a copy of the shape.
 */
using SyneLin.Common;
using SyneLin.GeometricItems;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Conversion;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Resources = SyneLin.WsLibCssService.Properties.Resources;

    internal class ShapeThinWalledGeneralResource : ICssShapeResource<ShapeThinWalledGeneral>
    {
        public void Setup(PGBuilder<ShapeThinWalledGeneral> builder)
        {
            builder.AddProperty(x => x.Thickness)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Thickness)
                .WithTooltip(() => Resources.Thickness)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            builder.AddProperty(x => x.Radius)
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.InnerRadius)
                .WithTooltip(() => Resources.InnerRadius)
                .WithUnit(TypeUnit.Distance)
                .WithCssMinValueValidation(0.001);

            // The getter builds a new ThinWalledSectCenterline from the shape each time. The
            // setter casts the value back, which throws if it is another type, and takes only its
            // Centerline. Thickness and Radius on the shape are left as they are, because they are
            // edited through their own rows.
            builder.AddProperty(x => CreateThinWalledSectCenterline(x))
                .WithGroup(SharedCssModelResource.GeometryGroup)
                .WithName(() => Resources.Centerline)
                .WithTooltip(() => Resources.Centerline)
                .WithSetter((x, val) => x with { Centerline = SMToShapeConverter.ConvertPolyline(((ThinWalledSectCenterline)val).Centerline) });

        }

        /// <summary>
        /// Converts the shape's centerline with SMConvert and copies Radius into InnerRadius and
        /// Thickness, so the editor can show them together.
        /// </summary>
        static ThinWalledSectCenterline CreateThinWalledSectCenterline(ShapeThinWalledGeneral x )
        {
            return new ThinWalledSectCenterline()
            {
                Centerline = SMConvert.ConvertPolyline(x.Centerline),
                InnerRadius = x.Radius,
                Thickness = x.Thickness,
            };
        }
    }
}
