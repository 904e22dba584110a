using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>A place of a check section, with its loading in the ULS, SLS and fatigue combinations.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(StagedCheckSectionExtreme))]
    public class CheckSectionExtreme
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public Load.LoadingULS Fundamental { get; set; }

        [DataMember]
        public Load.LoadingULS Accidental { get; set; }

        [DataMember]
        public Load.LoadingSLS Characteristic { get; set; }

        [DataMember]
        public Load.LoadingSLS QuasiPermanent { get; set; }

        [DataMember]
        public Load.LoadingSLS Frequent { get; set; }

        [DataMember]
        public Load.FatigueLoading Fatigue { get; set; }
    }
}
