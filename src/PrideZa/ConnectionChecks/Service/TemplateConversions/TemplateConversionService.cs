/*
 * Collects the conversions from a fixed list of per-kind services into one TemplateConversions
 * result. The template comes either as an object or as an XML string that is parsed on
 * construction. The service list is built once per instance and applied in list order to the same
 * template, and the services' outputs are concatenated.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Template.Conversions;

namespace PrideZa.ConnectionChecks.Service.TemplateConversions
{
    public class TemplateConversionService : ITemplateConversionService
    {
        /// <summary>
        /// Read by every service on each CreateConversions call; a null template here makes the
        /// services throw.
        /// </summary>
        private readonly ConnectionTemplate _connectionTemplate;

        private readonly IList<IConversionService> _conversionServices;

        public TemplateConversionService(ConnectionTemplate template)
        {
            _connectionTemplate = template;
            _conversionServices = InitializeServices();
        }

        public TemplateConversionService(string connectionTemplateInString)
        {
            // Parsing happens in the constructor, so a bad string surfaces when the instance is
            // built rather than when conversions are created.
            _connectionTemplate = TemplatesTools.XmlToTemplate(connectionTemplateInString);
            _conversionServices = InitializeServices();
        }

        /// <summary>
        /// The order of these eight services fixes the order of the combined output, e.g. all bolt
        /// assembly entries come before any bolt grade entries.
        /// </summary>
        private static List<IConversionService> InitializeServices()
        {
            var conversionServices = new List<IConversionService>
            {
                new BoltAssemblyConversionService(),
                new BoltGradeConversionService(),
                new ConcreteConversionService(),
                new CssConversionService(),
                new ElectrodeConversionService(),
                new MemberConversionService(),
                new PlateMaterialConversionService(),
                new TimberConversionService(),
            };

            return conversionServices;
        }

        public ITemplateConversions CreateConversions()
        {
            IList<ITemplateConversion> conversions = new List<ITemplateConversion>();
            foreach (IConversionService conversionService in _conversionServices)
            {
                // Each pass builds a new list from the previous one plus this service's results,
                // so every service's entries stay in their original order and follow those of
                // earlier services.
                conversions = conversions.Concat(conversionService.CreateTemplateConversions(_connectionTemplate)).ToList();
            }

            // An empty template still yields a result whose Conversions is an empty list, never
            // null.
            var result = new SyneLin.Connections.Template.Conversions.TemplateConversions() { Conversions = conversions };
            return result;
        }
    }
}
