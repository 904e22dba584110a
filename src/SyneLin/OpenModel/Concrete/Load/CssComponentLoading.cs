using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>The loading of one component of the section, by its id.</summary>
    [DataContract]
    [Serializable]
    public class CssComponentLoading
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public List<CssComponentTimeLoading> Loading { get; set; } = new List<CssComponentTimeLoading>();
    }
}
