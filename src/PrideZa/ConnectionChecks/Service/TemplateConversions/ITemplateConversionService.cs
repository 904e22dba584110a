/*
 * Creates a template conversions collection without input.
 */
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public interface ITemplateConversionService
    {
        ITemplateConversions CreateConversions();
    }
}
