using System.Linq;
using PrideZa.Configurator.ViewModels;
using Xunit;

namespace Tests.Misc
{
    // what the configurator's property grid shows of a BIM substructure and design member
    public class BimSettingsTests
    {
        // both show Id as a number and Name as text, read-only, under the "Properties" header;
        // the design member's RealMember flag is not shown
        [Fact]
        public void GridShowsIdAndNameReadOnly()
        {
            foreach (var grid in new PrideZa.Configurator.PropertyGridEditors.PropertyGridViewModel[] { new SubStructureBIM(), new DesignMemberBIM() })
            {
                Assert.Equal("Properties", grid.Categories.Values.Single());
                Assert.Equal(new[] { ("Id", true, true), ("Name", false, true) },
                    grid.Properties.Select(p => (p.PropertyName, p.IsNumber, p.IsReadOnly)));
            }

            Assert.Empty(new BIMBaseClass().Properties);
        }
    }
}
