using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>The loading of one tendon of the section, by its id.</summary>
    [DataContract]
    [Serializable]
    public class TendonComponentLoading
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public TendonLoading Loading { get; set; }
    }
}
