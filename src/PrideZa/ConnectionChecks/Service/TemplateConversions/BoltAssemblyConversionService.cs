/*
 * Turns each bolt assembly in the template's materials into one conversion whose old value is its
 * bolt diameter as text, returning an empty list when the template has no source info, materials
 * or bolt assemblies.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class BoltAssemblyConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            // The null-conditional chain covers missing source info or materials, but the template
            // itself must not be null.
            List<BoltAssemblyInTemplate> boltAssemblies = template.SourceConnectionInfo?.MaterialsInTemplate?.BoltAssemblies;
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            if (boltAssemblies != null)
            {
                foreach (BoltAssemblyInTemplate assembly in boltAssemblies)
                {
                    var item = new BoltAssemblyTemplateConversion();
                    // Every assembly gets its own entry, so equal diameters produce duplicate
                    // conversions.
                    item.OldValue = assembly.BoltDiameter.ToString();

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
