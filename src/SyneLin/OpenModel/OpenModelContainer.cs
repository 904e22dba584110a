using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel
{
    /// <summary>An open model together with its results, as one document.</summary>
    [DataContract]
    [Serializable]
    public class OpenModelContainer
    {
        [DataMember]
        public OpenModel OpenModel { get; set; }

        [DataMember]
        public OpenModelResult OpenModelResult { get; set; }

        public OpenModel GetOpenModel() => OpenModel;

        public OpenModelResult GetOpenModelResult() => OpenModelResult;
    }
}
