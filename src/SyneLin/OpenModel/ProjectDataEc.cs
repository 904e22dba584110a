using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel
{
    /// <summary>Project data for the Eurocodes: the national annex and the code options.</summary>
    [DataContract]
    [Serializable]
    public class ProjectDataEc : ProjectData
    {
        [DataMember]
        public Concrete.NationalAnnexCode NationalAnnex { get; set; }

        [DataMember]
        public bool BucklingReduced { get; set; }

        [DataMember]
        public bool PreferredStandardCSDiagrams { get; set; }
    }
}
