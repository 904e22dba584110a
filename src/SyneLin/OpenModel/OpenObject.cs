using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
    /// <summary>Base of every object of the open model.</summary>
    [DataContract]
    [Serializable]
    public abstract class OpenObject
    {
    }
}
