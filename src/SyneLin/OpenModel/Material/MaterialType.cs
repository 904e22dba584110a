using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Material
{
    public enum MaterialType
    {
        Concrete,
        Steel,
        Timber,
        Reinforcement,
    }
}
