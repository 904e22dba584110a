using System.Runtime.Serialization;

namespace SyneLin.Connections.Template.Conversions
{
    /// <summary>A plate material of a connection template (OldValue) and the one that replaces it when the template is applied (NewValue).</summary>
    [DataContract]
    public class PlateMaterialTemplateConversion : ITemplateConversion
    {
        [DataMember]
        public string OldValue { get; set; }

        [DataMember]
        public string NewValue { get; set; }
    }
}
