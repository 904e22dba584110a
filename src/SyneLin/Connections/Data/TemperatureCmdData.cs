using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a temperature operation; the data behind <see cref="ITemperatureParam"/>.</summary>
    [DataContract]
    public class TemperatureCmdData : ConnectionCmdData
    {
        [DataMember]
        public double Temperature { get; set; }

        /// <summary>Script (path) of the parts the temperature applies to.</summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string TemperatureParts { get; set; }
    }
}
