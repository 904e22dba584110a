using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A folded plate: its flat plates and the bends between them.</summary>
    [DataContract]
    [Serializable]
    public class FoldedPlateData
    {
        [DataMember]
        public BlockedPlateDataRoleEnum Role { get; set; }

        [DataMember]
        public PlateDataScopeEnum Scope { get; set; }

        [DataMember]
        public List<PlateData> Plates { get; set; } = new List<PlateData>();

        [DataMember]
        public List<BendData> Bends { get; set; } = new List<BendData>();
    }
}
