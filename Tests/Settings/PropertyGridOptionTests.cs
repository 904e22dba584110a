using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.CssData.Shapes;
using PrideZa.LibItemsInProjectEditor.Resources;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Controls.Controls.ViewModels;
using PrideZa.PropertyGrid.Presentation.Properties;
using PrideZa.PropertyGrid.Types;
using Xunit;

namespace Tests.Settings
{
    public class PropertyGridOptionTests
    {
        [Flags]
        public enum Sides { None = 0, Top = 1, Bottom = 2 }

        private static PropertyPresenterState<FlaggedEnumPropertyValue<Sides, string>> State(Sides selected) =>
            new PropertyPresenterState<FlaggedEnumPropertyValue<Sides, string>>(
                new PropertyValue<FlaggedEnumPropertyValue<Sides, string>>(new[]
                {
                    // the grid reads the property anew for each state, so the options are new objects
                    new FlaggedEnumPropertyValue<Sides, string>(selected, new[]
                    {
                        new FlaggedEnumPropertyOption<Sides, string>(Sides.Top, "top"),
                        new FlaggedEnumPropertyOption<Sides, string>(Sides.Bottom, "bottom"),
                    }),
                }), false, null);

        // the view model keeps its options when a new state offers the same flags and texts
        [Fact]
        public void EqualOptionsOfANewStateDoNotRebuildTheChoices()
        {
            var vm = new FlaggedEnumControlViewModel<Sides, string>();
            var raised = new List<string>();
            vm.ApplyState(State(Sides.Top));
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            vm.ApplyState(State(Sides.Bottom));

            Assert.DoesNotContain(nameof(vm.Options), raised);
            Assert.Equal(Sides.Bottom, vm.SelectedFlags);
        }

        // the box's alignment combobox builds its selected option anew; it is the offered option of
        // the same alignment (left is the second of center, left, right)
        [Fact]
        public void BoxAlignmentSelectionIsOneOfTheOfferedOptions()
        {
            var builder = new PGBuilder<ShapeSteelBoxDelta>();
            new ShapeSteelBoxDeltaResource().Setup(builder);
            var shape = new ShapeSteelBoxDelta { Alignment = ShapeSteelBoxDelta.BoxAlignment.left };

            var combobox = builder.Properties.Select(p => p.GetValue(shape)).OfType<ComboboxPropertyValue<object, string>>().Single();

            Assert.Equal(1, combobox.Options.ToList().IndexOf(combobox.SelectedOption));
        }
    }
}
