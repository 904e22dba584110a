using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Template.Conversions
{
    /// <summary>The value replacements of a connection template, for one country code.</summary>
    [DataContract]
    public class TemplateConversions : ITemplateConversions
    {
        [DataMember]
        public ICollection<ITemplateConversion> Conversions { get; set; }

        [DataMember]
        public string CountryCode { get; set; }
    }
}
