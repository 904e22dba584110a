using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    /// <summary>Loading of a tendon: its losses, or its stress per stage.</summary>
    [DataContract]
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(TendonLossesLoading))]
    [System.Xml.Serialization.XmlInclude(typeof(TendonStressLoading))]
    public abstract class TendonLoading
    {
    }
}
