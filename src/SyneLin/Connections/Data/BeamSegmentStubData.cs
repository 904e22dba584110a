using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a beam segment stub operation; the data behind <see cref="IBeamSegmentStubParam"/>.</summary>
    [DataContract]
    public class BeamSegmentStubData : ConnectionCmdData
    {
        public BeamSegmentStubData()
        {
            Plate2Plate = new Plate2PlateData();
        }

        /// <summary>The plate-to-plate joint of the stub.</summary>
        [DataMember]
        public Plate2PlateData Plate2Plate { get; set; }
    }
}
