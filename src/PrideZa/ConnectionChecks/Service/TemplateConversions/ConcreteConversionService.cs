/*
 * Produces one concrete conversion per concrete material in the template, carrying the material
 * name as the old value, or an empty list when any link in the chain is null.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class ConcreteConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            // The template must be non-null; only the inner links are guarded.
            List<ConcreteMaterialInTemplate> concMaterials = template.SourceConnectionInfo?.MaterialsInTemplate?.ConcreteMaterials;
            if (concMaterials != null)
            {
                foreach (ConcreteMaterialInTemplate material in concMaterials)
                {
                    var item = new ConcreteTemplateConversion();
                    item.OldValue = material.Name;

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
