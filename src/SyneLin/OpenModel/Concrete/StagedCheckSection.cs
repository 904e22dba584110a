using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>A check section loaded by construction stages.</summary>
    [DataContract]
    [Serializable]
    public class StagedCheckSection : CheckSection
    {
        [DataMember]
        public Load.StagesLoading StagesLoading { get; set; }
    }
}
