using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    /// <summary>Deformation of a section: the strain of the axis and the curvatures about y and z.</summary>
    [DataContract]
    [Serializable]
    public class ResultOfDeformation : ResultBase
    {
        [DataMember]
        public double Ux { get; set; }

        [DataMember]
        public double Fiy { get; set; }

        [DataMember]
        public double Fiz { get; set; }
    }
}
