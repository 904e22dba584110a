/*
 * Describes, for each concrete cross-section shape in the CSS shape model, which geometric inputs
 * a property grid shows and how they are labelled. Each resource class implements
 * ICssShapeResource for one shape type and does all its work in Setup, which registers properties
 * on the PGBuilder passed in through chained AddProperty calls. Every property goes into the
 * shared geometry group and gets a short symbol as its name, a localized tooltip and a unit kind:
 * Dimension for lengths and Angle for the discretisation angles. The tooltips come from the
 * WsLibCssService resource table, reached through the Properties alias declared inside the
 * namespace. No state is kept between calls; each Setup only configures the builder it receives.
 */
using CommunityToolkit.Mvvm.Input;
using SyneLin.Common;
using PrideZa.CssData.Shapes;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
    using Properties = SyneLin.WsLibCssService.Properties;

    /// <summary>
    /// Solid rectangle: two dimension inputs, height h and width b.
    /// </summary>
    class ShapeConcreteRectangleResource : ICssShapeResource<ShapeConcreteRectangle>
    {
        /// <summary>
        /// Height is registered before width, following the order of the AddProperty calls below.
        /// </summary>
        public void Setup(PGBuilder<ShapeConcreteRectangle> builder)
        {
            // Name and tooltip are passed as lambdas, so the symbol and the localized text are
            // produced each time the builder invokes the delegate rather than fixed when Setup
            // runs.
            builder.AddProperty(x => x.Height)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            // Width uses the same group and unit as height; only the property, symbol and tooltip
            // differ, which is the pattern every entry in this file follows.
            builder.AddProperty(x => x.Width)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "b")
                    .WithTooltip(() => Properties.Resources.Width)
                    .WithUnit(TypeUnit.Dimension);          
        }
    }

    /// <summary>
    /// Hollow rectangle: outer height and width plus one wall thickness per side, six dimension
    /// inputs in all.
    /// </summary>
    class ShapeConcreteRectangleHollowResource : ICssShapeResource<ShapeConcreteRectangleHollow>
    {
        /// <summary>
        /// Height and width come first, then the four side thicknesses in left, right, top, bottom
        /// order.
        /// </summary>
        public void Setup(PGBuilder<ShapeConcreteRectangleHollow> builder)
        {
            builder.AddProperty(x => x.Height)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Width)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "b")
                    .WithTooltip(() => Properties.Resources.Width)
                    .WithUnit(TypeUnit.Dimension);
            // Each thickness symbol combines t with its side letter and maps to its own model
            // property, so every side can be given a different thickness.
            builder.AddProperty(x => x.ThickLeft)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "tl")
                    .WithTooltip(() => Properties.Resources.ThicknessLeft)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.ThickRight)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "tr")
                    .WithTooltip(() => Properties.Resources.ThicknessRight)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.ThickTop)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "tt")
                    .WithTooltip(() => Properties.Resources.ThicknessTop)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.ThickBottom)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "tb")
                    .WithTooltip(() => Properties.Resources.ThicknessBottom)
                    .WithUnit(TypeUnit.Dimension);
        }
    }

    /// <summary>
    /// Circular section: a diameter and the angle used to discretise the curved outline.
    /// </summary>
    class ShapeConcreteOResource : ICssShapeResource<ShapeConcreteO>
    {
        public void Setup(PGBuilder<ShapeConcreteO> builder)
        {
            // The diameter is the only length input for this shape, shown with the symbol d.
            builder.AddProperty(x => x.Diameter)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "d")
                    .WithTooltip(() => Properties.Resources.Diameter)
                    .WithUnit(TypeUnit.Dimension);
            // Alfa takes the Angle unit rather than Dimension, so the grid treats it as an angle
            // value; its symbol is the Greek letter alpha and its tooltip names it as the
            // discretisation angle.
            builder.AddProperty(x => x.Alfa)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "α")
                    .WithTooltip(() => Properties.Resources.DiscretisationAngle)
                    .WithUnit(TypeUnit.Angle);
        }
    }

    /// <summary>
    /// Oval section: width, height and the same discretisation angle input as the circular shape.
    /// </summary>
    class ShapeConcreteOvalResource : ICssShapeResource<ShapeConcreteOval>
    {
        public void Setup(PGBuilder<ShapeConcreteOval> builder)
        {
            // Unlike the rectangle shapes, width is registered before height here.
            builder.AddProperty(x => x.Width)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "b")
                    .WithTooltip(() => Properties.Resources.Width)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Height)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Alfa)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "α")
                    .WithTooltip(() => Properties.Resources.DiscretisationAngle)
                    .WithUnit(TypeUnit.Angle);
        }
    }

    /// <summary>
    /// S-shaped section with independent top and bottom flanges: overall height, two flange widths,
    /// wall thickness and two flange thicknesses.
    /// </summary>
    class ShapeConcreteSResource : ICssShapeResource<ShapeConcreteS>
    {
        public void Setup(PGBuilder<ShapeConcreteS> builder)
        {
            // The model properties here have short names (H, Bt, Bb, Bw, Tt, Tb), and each one's
            // displayed symbol is its lowercase form.
            builder.AddProperty(x => x.H)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            // Top and bottom flanges each have their own width and thickness property, with
            // tooltips telling the pairs apart.
            builder.AddProperty(x => x.Bt)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "bt")
                    .WithTooltip(() => Properties.Resources.TopFlangeWidth)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Bb)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "bb")
                   .WithTooltip(() => Properties.Resources.BottomFlangeWidth)
                   .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Bw)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "bw")
                   .WithTooltip(() => Properties.Resources.WallThickness)
                   .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Tt)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "tt")
                   .WithTooltip(() => Properties.Resources.TopFlangeThickness)
                   .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Tb)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "tb")
                   .WithTooltip(() => Properties.Resources.BottomFlangeThickness)
                   .WithUnit(TypeUnit.Dimension);

        }
    }

    /// <summary>
    /// T section: height, top flange width, wall thickness and top flange thickness.
    /// </summary>
    class ShapeConcreteTResource : ICssShapeResource<ShapeConcreteT>
    {
        public void Setup(PGBuilder<ShapeConcreteT> builder)
        {
            builder.AddProperty(x => x.Height)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Width)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "b")
                    .WithTooltip(() => Properties.Resources.TopFlangeWidth)
                    .WithUnit(TypeUnit.Dimension);
            // The model property Sh is shown as bw with the wall thickness tooltip, and Th below
            // is shown as hf, so for these two the displayed symbol does not follow the property
            // name.
            builder.AddProperty(x => x.Sh)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "bw")
                   .WithTooltip(() => Properties.Resources.WallThickness)
                   .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Th)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "hf")
                   .WithTooltip(() => Properties.Resources.TopFlangeThickness)
                   .WithUnit(TypeUnit.Dimension);
        }
    }
    
    /// <summary>
    /// Inverted T: the same four model properties and symbols as the T section, with tooltips
    /// naming the bottom flange instead of the top one.
    /// </summary>
    class ShapeConcreteTInvertedResource : ICssShapeResource<ShapeConcreteTInverted>
    {
        public void Setup(PGBuilder<ShapeConcreteTInverted> builder)
        {
            builder.AddProperty(x => x.Height)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            // Same Width property and b symbol as the T section, but the tooltip reads as the
            // bottom flange width.
            builder.AddProperty(x => x.Width)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "b")
                    .WithTooltip(() => Properties.Resources.BottomFlangeWidth)
                    .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Sh)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "bw")
                   .WithTooltip(() => Properties.Resources.WallThickness)
                   .WithUnit(TypeUnit.Dimension);
            // Th keeps the hf symbol; only the tooltip switches to bottom flange thickness.
            builder.AddProperty(x => x.Th)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "hf")
                   .WithTooltip(() =>Properties.Resources.BottomFlangeThickness)
                   .WithUnit(TypeUnit.Dimension);
        }
    }

    /// <summary>
    /// U section: height, width, and separate thicknesses for the bottom, left and right decks,
    /// five dimension inputs in all.
    /// </summary>
    class ShapeConcreteUResource : ICssShapeResource<ShapeConcreteU>
    {
        public void Setup(PGBuilder<ShapeConcreteU> builder)
        {
            builder.AddProperty(x => x.H)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "h")
                    .WithTooltip(() => Properties.Resources.Height)
                    .WithUnit(TypeUnit.Dimension);
            // B is shown as b with the top flange width tooltip.
            builder.AddProperty(x => x.B)
                    .WithGroup(SharedCssModelResource.GeometryGroup)
                    .WithName(() => "b")
                    .WithTooltip(() => Properties.Resources.TopFlangeWidth)
                    .WithUnit(TypeUnit.Dimension);
            // The three deck thicknesses use the tb, tl and tr symbols with tooltips for the
            // bottom, left and right decks, each bound to its own property.
            builder.AddProperty(x => x.Tb)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "tb")
                   .WithTooltip(() => Properties.Resources.BottomDeckThickness)
                   .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Tl)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "tl")
                   .WithTooltip(() => Properties.Resources.LeftDeckThickness)
                   .WithUnit(TypeUnit.Dimension);
            builder.AddProperty(x => x.Tr)
                   .WithGroup(SharedCssModelResource.GeometryGroup)
                   .WithName(() => "tr")
                   .WithTooltip(() => Properties.Resources.RightDeckThickness)
                   .WithUnit(TypeUnit.Dimension);
        }
    }


}
