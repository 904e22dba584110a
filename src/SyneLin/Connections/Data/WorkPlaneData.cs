using System.Runtime.Serialization;
using CI.Geometry3D;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a work plane operation; the data behind <see cref="IWorkPlaneParam"/>.</summary>
    [DataContract]
    public class WorkPlaneData : ConnectionCmdData
    {
        [DataMember]
        public WorkPlaneInputMethod Method { get; set; }

        [DataMember]
        public double Param1 { get; set; }

        [DataMember]
        public double Param2 { get; set; }

        [DataMember]
        public double Param3 { get; set; }

        [DataMember]
        public Plane3D Plane { get; set; }

        [DataMember]
        public bool IsFatigue { get; set; }

        [DataMember]
        public MemberRelatedTo CoordinateSystem { get; set; }

        /// <summary>Script (path) of the member the plane is related to.</summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string Member { get; set; }

        /// <summary>Script (path) of the plate the plane is related to.</summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IPlate")]
        public string Plate { get; set; }
    }
}
