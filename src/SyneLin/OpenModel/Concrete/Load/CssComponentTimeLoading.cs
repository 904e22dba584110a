using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>Internal forces or deformation of a component of the section at a time.</summary>
    [DataContract]
    [Serializable]
    public class CssComponentTimeLoading
    {
        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public ResultBase Loading { get; set; }
    }
}
