using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data common to the plate operations.</summary>
    [DataContract]
    public abstract class PlateDataBase : ConnectionCmdData
    {
        /// <summary>Thickness of the plate.</summary>
        [DataMember]
        public double Thickness { get; set; }
    }
}
