using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel
{
    [DataContract]
    [Serializable]
    public class SteelSetupAISC : SteelSetup
    {
    }
}
