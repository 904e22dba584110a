using System.Linq;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Models;
using PrideZa.LibItemsInProjectEditor.Models;
using PrideZa.LibItemsInProjectEditor.Resources;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Types;
using SyneLin.Connections.Data;
using Xunit;

namespace Tests.UI
{
    public class ShapeSteelBoxDeltaResourceTests
    {
        // each of the four welds is one editor value: the material of its slot (1..4), its size and
        // its type as a weld type code; an edit writes the material to the same slot and returns a
        // new shape with only that weld replaced
        [Fact]
        public void WeldsReadAndWriteTheirOwnMaterialSlot()
        {
            var builder = new PGBuilder<CssModel<ShapeSteelBoxDelta>>();
            new ShapeSteelBoxDeltaResource().Setup(builder);
            var model = new CssModel<ShapeSteelBoxDelta>
            {
                Shape = new ShapeSteelBoxDelta
                {
                    TopLeft = new Weld(WeldType.DoubleFillet, 0.004),
                    TopRight = new Weld(WeldType.SingleFillet, 0.005),
                    BottomLeft = new Weld(WeldType.ButtFullPenetration, 0.006),
                    BottomRight = new Weld(WeldType.PlugSlotWeld, 0.007),
                },
                Materials = new[] { 10, 11, 12, 13, 14 },
            };

            Assert.Equal(new[] { "ShapeSteelBoxDeltaweld1", "ShapeSteelBoxDeltaweld2", "ShapeSteelBoxDeltaweld3", "ShapeSteelBoxDeltaweld4" },
                builder.Properties.Select(p => p.Path));
            var topRight = (WeldModel)builder.Properties[1].GetValue(model);
            Assert.Equal((12, 0.005, WeldTypeCode.SingleFillet), (topRight.MaterialId, topRight.Size, topRight.WeldType));
            var bottomRight = (WeldModel)builder.Properties[3].GetValue(model);
            Assert.Equal((14, 0.007, WeldTypeCode.PlugSlotWeld), (bottomRight.MaterialId, bottomRight.Size, bottomRight.WeldType));

            var edited = builder.Properties[2].WithValue(model,
                new WeldModel { MaterialId = 42, Size = 0.008, WeldType = WeldTypeCode.FilletWithBackingStrip });

            Assert.Equal(new[] { 10, 11, 12, 42, 14 }, edited.Materials);
            Assert.Equal(new Weld(WeldType.FilletWithBackingStrip, 0.008), edited.Shape.BottomLeft);
            Assert.Equal(new Weld(WeldType.DoubleFillet, 0.004), edited.Shape.TopLeft);
            Assert.Equal(new Weld(WeldType.SingleFillet, 0.005), edited.Shape.TopRight);
        }

        // alignment is picked from a combobox of the enum names; an unknown name leaves the shape;
        // the overlap row is hidden only for centre alignment
        [Fact]
        public void AlignmentComboboxAndOverlapVisibility()
        {
            var builder = new PGBuilder<ShapeSteelBoxDelta>();
            new ShapeSteelBoxDeltaResource().Setup(builder);
            var alignment = builder.Properties.Single(p => p.GetValue(new ShapeSteelBoxDelta()) is ComboboxPropertyValue<object, string>);
            var overlap = builder.Properties.Single(p => p.Path.EndsWith("Overlap"));
            var shape = new ShapeSteelBoxDelta { Alignment = ShapeSteelBoxDelta.BoxAlignment.center, Overlap = 0.01 };

            var shown = (ComboboxPropertyValue<object, string>)alignment.GetValue(shape);
            Assert.Equal("center", shown.SelectedOption.DisplayValue);
            Assert.Equal(new[] { "center", "left", "right" }, shown.Options.Select(o => o.DisplayValue));

            var right = alignment.WithValue(shape, new ComboboxPropertyValue<object, string>(shown.Options[2], shown.Options));
            Assert.Equal(ShapeSteelBoxDelta.BoxAlignment.right, right.Alignment);
            Assert.Equal(0.01, right.Overlap);
            Assert.Equal(ShapeSteelBoxDelta.BoxAlignment.center, shape.Alignment);

            var unknown = new ComboboxPropertyOption<object, string>(null, "diagonal");
            Assert.Same(shape, alignment.WithValue(shape, new ComboboxPropertyValue<object, string>(unknown, shown.Options)));

            Assert.True(overlap.IsHidden(shape));
            Assert.False(overlap.IsHidden(right));
            Assert.False(overlap.IsHidden(shape with { Alignment = ShapeSteelBoxDelta.BoxAlignment.left }));
        }
    }
}
