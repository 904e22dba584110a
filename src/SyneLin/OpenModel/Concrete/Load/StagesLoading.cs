using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>The loading of a staged check section by stages.</summary>
    [DataContract]
    [Serializable]
    public class StagesLoading
    {
        [DataMember]
        public CssEffectType CssEffectType { get; set; }

        [DataMember]
        public PrestressInputType PrestressInputType { get; set; }

        [DataMember]
        public List<TendonComponentLoading> TendonComponentLoad { get; set; } = new List<TendonComponentLoading>();

        [DataMember]
        public List<CssComponentLoading> CssComponentLoad { get; set; } = new List<CssComponentLoading>();

        [DataMember]
        public List<StageLoading> PermanentLoad { get; set; } = new List<StageLoading>();

        [DataMember]
        public List<PrestressLoading> PrestressLoad { get; set; } = new List<PrestressLoading>();
    }
}
