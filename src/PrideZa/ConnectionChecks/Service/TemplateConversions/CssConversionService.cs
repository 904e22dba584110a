/*
 * Produces one cross-section conversion per cross section listed directly on the template's source
 * info, using its name as the old value, or an empty list when either is missing.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class CssConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            List<CrossSectionInTemplate> crossSections = template.SourceConnectionInfo?.CrossSections;
            if (crossSections != null)
            {
                foreach (CrossSectionInTemplate cs in crossSections)
                {
                    var item = new CssTemplateConversion();
                    // Duplicate names are kept, one conversion each.
                    item.OldValue = cs.Name;

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
