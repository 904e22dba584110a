using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Model
{
    /// <summary>Stirrups laid out along the patterns they reference.</summary>
    [DataContract]
    [Serializable]
    public class RebarStirrups : RebarGeneral
    {
        [DataMember]
        public List<ReferenceElement> RebarPattern3DRefs { get; set; } = new List<ReferenceElement>();
    }
}
