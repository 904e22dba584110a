/*
 * Creates the template conversions for a given ConnectionTemplate, returned as a list.
 */
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public interface IConversionService
    {
        IList<ITemplateConversion> CreateTemplateConversions(ConnectionTemplate template);
    }
}
