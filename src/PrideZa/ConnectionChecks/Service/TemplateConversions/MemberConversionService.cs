/*
 * Emits one member conversion per member listed directly on the template's source info, with the
 * member name as old value, or an empty list when source info or members are null.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class MemberConversionService : IConversionService
    {
        public IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template)
        {
            IList<ITemplateConversion> templateConversions = new List<ITemplateConversion>();
            // A null template is not guarded and throws.
            List<MemberInTemplate> members = template.SourceConnectionInfo?.Members;
            if (members != null)
            {
                foreach (MemberInTemplate member in members)
                {
                    var item = new MemberTemplateConversion();
                    item.OldValue = member.Name;

                    templateConversions.Add(item);
                }
            }

            return templateConversions;
        }
    }
}
