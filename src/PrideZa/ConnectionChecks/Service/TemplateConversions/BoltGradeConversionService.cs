/*
 * Creates one grade conversion per bolt assembly in the template, keyed by the assembly's Name,
 * and returns an empty list when the source info, materials or bolt assemblies are absent.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class BoltGradeConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            // Reads the same list as the bolt assembly service, so both services emit one entry
            // for each assembly.
            List<BoltAssemblyInTemplate> boltAssemblies = template.SourceConnectionInfo?.MaterialsInTemplate?.BoltAssemblies;
            if (boltAssemblies != null)
            {
                foreach (BoltAssemblyInTemplate assembly in boltAssemblies)
                {
                    var item = new BoltGradeTemplateConversion();
                    item.OldValue = assembly.Name;

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
