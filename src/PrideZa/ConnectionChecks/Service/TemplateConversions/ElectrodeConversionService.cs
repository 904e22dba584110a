/*
 * Emits one electrode conversion per electrode in the template's materials, with the electrode
 * name as old value, and an empty list if source info, materials or electrodes are null.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class ElectrodeConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            // Only the inner links are null-checked; a null template throws.
            List<ElectrodeInTemplate> electrodes = template.SourceConnectionInfo?.MaterialsInTemplate?.Electrodes;
            if (electrodes != null)
            {
                foreach (ElectrodeInTemplate el in electrodes)
                {
                    var item = new ElectrodeTemplateConversion();
                    item.OldValue = el.Name;

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
