using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionChecks.Service.TemplateConversions;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class TemplateConversionServiceTests
    {
        // applying a template lists what may be replaced, in the order of the services: bolt
        // assemblies (by diameter), bolt grades (by assembly name), concrete, cross-sections,
        // electrodes, members, plate materials, timber; categories the template lacks give nothing
        [Fact]
        public void TemplateValuesToReplaceAreListedByCategory()
        {
            var template = new ConnectionTemplate
            {
                SourceConnectionInfo = new SourceConnectionInfo
                {
                    Members = new List<MemberInTemplate> { new MemberInTemplate { Name = "B1" } },
                    CrossSections = new List<CrossSectionInTemplate> { new CrossSectionInTemplate { Name = "IPE300" } },
                    MaterialsInTemplate = new MaterialsInTemplate
                    {
                        BoltAssemblies = new List<BoltAssemblyInTemplate> { new BoltAssemblyInTemplate { Name = "M16 8.8", BoltDiameter = 16 } },
                        PlateMaterials = new List<PlateMaterialInTemplate> { new PlateMaterialInTemplate { Name = "S355" } },
                    },
                },
            };

            var conversions = new TemplateConversionService(template).CreateConversions().Conversions.ToList();

            Assert.Equal(new[] { "16", "M16 8.8", "IPE300", "B1", "S355" }, conversions.Select(c => c.OldValue));
            Assert.IsType<BoltAssemblyTemplateConversion>(conversions[0]);
            Assert.IsType<BoltGradeTemplateConversion>(conversions[1]);
            Assert.IsType<CssTemplateConversion>(conversions[2]);
            Assert.IsType<MemberTemplateConversion>(conversions[3]);
            Assert.IsType<PlateMaterialTemplateConversion>(conversions[4]);
        }
    }
}
