using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Loading
{
    /// <summary>A load case of the open model; its one caller keeps load cases by name and reads no member of its own.</summary>
    [DataContract]
    [Serializable]
    public class LoadCase : OpenElementId
    {
    }
}
