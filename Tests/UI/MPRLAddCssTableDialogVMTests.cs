using System.Collections.Generic;
using PrideZa.LibItemsInProjectEditor.ViewModels;
using Prism.Services.Dialogs;
using Xunit;

namespace Tests.UI
{
    public class MPRLAddCssTableDialogVMTests
    {
        // the new-table dialog checks the name given on opening and on every edit; OK closes with
        // the name only while it is valid, Cancel closes without it
        [Fact]
        public void OkClosesWithTheNameOnlyWhenItIsValid()
        {
            var vm = new MPRLAddCssTableDialogVM();
            var closed = new List<IDialogResult>();
            vm.RequestClose += closed.Add;
            vm.OnDialogOpened(new MPRLAddCssTableDialogInputParameters("Taken", name => name != "Taken" && name.Length > 0));

            Assert.Equal("Taken", vm.Name);
            Assert.True(vm.InvalidName);
            vm.OkCommand.Execute(null);
            Assert.Empty(closed);

            vm.Name = "Profiles";
            Assert.False(vm.InvalidName);
            vm.Name = "";
            Assert.True(vm.InvalidName);
            vm.Name = "Profiles";
            vm.OkCommand.Execute(null);
            var ok = Assert.Single(closed);
            Assert.Equal(ButtonResult.OK, ok.Result);
            Assert.Equal("Profiles", ok.Parameters.GetValue<string>("name"));

            vm.CancelCommand.Execute(null);
            Assert.Equal(ButtonResult.Cancel, closed[1].Result);
        }
    }
}
