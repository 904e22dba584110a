using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    [DataContract]
    [Serializable]
    public class MatSteelRUS : MatSteel
    {
    }
}
