using System;
using System.Collections.Generic;
using PrideZa.PropertyGrid.Controls.Controls.ViewModels;
using PrideZa.PropertyGrid.Presentation.Properties;
using PrideZa.PropertyGrid.Types;
using Xunit;

namespace Tests.UI
{
    public class FlaggedEnumControlViewModelTests
    {
        [Flags]
        public enum Sides { None = 0, Top = 1, Bottom = 2 }

        // a state from the grid is shown without being written back; a user change of the flags is
        // written back once (with the options), and setting the same flags again writes nothing
        [Fact]
        public void StateIsShownWithoutWriteBackAndUserChangeIsWrittenOnce()
        {
            var options = new List<FlaggedEnumPropertyOption<Sides, string>>
            {
                new FlaggedEnumPropertyOption<Sides, string>(Sides.Top, "top"),
                new FlaggedEnumPropertyOption<Sides, string>(Sides.Bottom, "bottom"),
            };
            var vm = new FlaggedEnumControlViewModel<Sides, string>();
            var written = new List<(FlaggedEnumPropertyValue<Sides, string> Value, bool Force, bool Commit)>();
            var raised = new List<string>();
            vm.ValueSet += (v, f, c) => written.Add((v, f, c));
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            var value = new FlaggedEnumPropertyValue<Sides, string>(Sides.Top, options);
            vm.ApplyState(new PropertyPresenterState<FlaggedEnumPropertyValue<Sides, string>>(
                new PropertyValue<FlaggedEnumPropertyValue<Sides, string>>(new[] { value }), false, null));

            Assert.Equal(Sides.Top, vm.SelectedFlags);
            Assert.Equal(2, vm.Options.Count);
            Assert.Contains(nameof(vm.SelectedFlags), raised);
            Assert.Empty(written);

            vm.SelectedFlags = Sides.Top | Sides.Bottom;
            vm.SelectedFlags = Sides.Top | Sides.Bottom;

            var single = Assert.Single(written);
            Assert.Equal(Sides.Top | Sides.Bottom, single.Value.SelectedFlags);
            Assert.Equal(2, single.Value.Options.Count);
            Assert.True(single.Force);
            Assert.True(single.Commit);

            // the same options again do not make the view rebuild its choices
            raised.Clear();
            vm.ApplyState(new PropertyPresenterState<FlaggedEnumPropertyValue<Sides, string>>(
                new PropertyValue<FlaggedEnumPropertyValue<Sides, string>>(new[] { new FlaggedEnumPropertyValue<Sides, string>(Sides.Bottom, options) }), false, null));
            Assert.DoesNotContain(nameof(vm.Options), raised);
            Assert.Equal(Sides.Bottom, vm.SelectedFlags);
            Assert.Single(written);
        }
    }
}
