using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>One item of a combination: a load case or a combination, with its coefficient.</summary>
    [DataContract]
    [Serializable]
    public class CombiItem : OpenObject
    {
        [DataMember]
        public double Coef { get; set; }

        [DataMember]
        public ReferenceElement LoadCaseRef { get; set; }

        [DataMember]
        public ReferenceElement CombiInputRef { get; set; }
    }
}
