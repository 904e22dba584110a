/*
 * Builds one timber template conversion for each timber material listed in a template's source
 * connection info. Each conversion records the material's name as its old value.
 */
namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Template.Conversions;
    using System.Collections.Generic;

    public class TimberConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            var conversions = new List<ITemplateConversion>();

            // If the source connection info, its materials or its timber list is null, the method
            // returns an empty list rather than failing.
            if (template.SourceConnectionInfo?.MaterialsInTemplate?.TimberMaterials != null)
            {
                foreach (var timberMaterialInTemplate in template.SourceConnectionInfo?.MaterialsInTemplate.TimberMaterials)
                {
                    var conversion = new TimberTemplateConversion();
                    // Only OldValue is set here; other properties of the conversion keep their
                    // defaults.
                    conversion.OldValue = timberMaterialInTemplate.Name;

                    conversions.Add(conversion);
                }
            }

            // Conversions are added in material order, so a template with two timber materials
            // yields two conversions in that same order.
            return conversions;
        }
    }
}
