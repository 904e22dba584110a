/*
 * Emits one plate material conversion per plate material in the template, with the material name
 * as old value, and an empty list when any step of the chain is null.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class PlateMaterialConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            // Only the inner links are guarded, so the template itself must be non-null.
            List<PlateMaterialInTemplate> plMaterials = template.SourceConnectionInfo?.MaterialsInTemplate?.PlateMaterials;
            if (plMaterials != null)
            {
                foreach (PlateMaterialInTemplate material in plMaterials)
                {
                    var item = new PlateMaterialTemplateConversion();
                    item.OldValue = material.Name;

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
