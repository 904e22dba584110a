using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Model
{
    /// <summary>A single reinforcement bar.</summary>
    [DataContract]
    [Serializable]
    public class RebarSingle : RebarGeneral
    {
    }
}
