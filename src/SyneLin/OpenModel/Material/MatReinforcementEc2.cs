using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    [DataContract]
    [Serializable]
    public class MatReinforcementEc2 : MatReinforcement
    {
    }
}
