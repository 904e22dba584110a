using System;
using System.Collections.Generic;
using PrideZa.CssData.Shapes;
using PrideZa.LibItemsInProjectEditor;
using PrideZa.LibItemsInProjectEditor.ViewModels;
using Xunit;

namespace Tests.UI
{
    public class CssSelectorDialogViewModelTests
    {
        // general steel and general concrete sections can be picked only when the filter allows
        // general sections; any other shape always can; picking one reports its id
        [Fact]
        public void GeneralSectionsAreSelectableOnlyWhenTheFilterAllowsThem()
        {
            var withoutGeneral = new CssSelectorDialogViewModel(CssSelectorDialogFilter.SteelWithoutGeneral);
            var steel = new CssSelectorDialogViewModel(CssSelectorDialogFilter.Steel);

            Assert.False(withoutGeneral.SelectCommand.CanExecute(ShapeSteelGcss.Id));
            Assert.False(withoutGeneral.SelectCommand.CanExecute(CssDialogData.GeneralConcreteCss));
            Assert.True(withoutGeneral.SelectCommand.CanExecute(ShapeSteelI.Id));
            Assert.True(steel.SelectCommand.CanExecute(ShapeSteelGcss.Id));
            Assert.True(steel.SelectCommand.CanExecute(CssDialogData.GeneralConcreteCss));

            var picked = new List<Guid>();
            steel.ShapeSelected += picked.Add;
            steel.SelectCommand.Execute(ShapeSteelI.Id);
            Assert.Equal(new[] { ShapeSteelI.Id }, picked);
        }
    }
}
