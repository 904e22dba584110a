using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionChecks.Service.TemplateConversions;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class TimberConversionServiceTests
    {
        // the material kinds of a template besides steel: concrete, then electrodes, then timber, each
        // name offered for replacement once, in the order of the template
        [Fact]
        public void ConcreteElectrodeAndTimberNamesAreOfferedForReplacement()
        {
            var template = new ConnectionTemplate
            {
                SourceConnectionInfo = new SourceConnectionInfo
                {
                    MaterialsInTemplate = new MaterialsInTemplate
                    {
                        ConcreteMaterials = new List<ConcreteMaterialInTemplate> { new ConcreteMaterialInTemplate { Name = "C30/37" } },
                        Electrodes = new List<ElectrodeInTemplate> { new ElectrodeInTemplate { Name = "E42" } },
                        TimberMaterials = new List<TimberMaterialInTemplate>
                        {
                            new TimberMaterialInTemplate { Name = "GL24h" },
                            new TimberMaterialInTemplate { Name = "C24" },
                        },
                    },
                },
            };

            var conversions = new TemplateConversionService(template).CreateConversions().Conversions.ToList();

            Assert.Equal(new[] { "C30/37", "E42", "GL24h", "C24" }, conversions.Select(c => c.OldValue));
            Assert.Equal(
                new[] { typeof(ConcreteTemplateConversion), typeof(ElectrodeTemplateConversion), typeof(TimberTemplateConversion), typeof(TimberTemplateConversion) },
                conversions.Select(c => c.GetType()));
            Assert.Empty(new TimberConversionService().CreateTemplateConversions(new ConnectionTemplate()));
        }
    }
}
