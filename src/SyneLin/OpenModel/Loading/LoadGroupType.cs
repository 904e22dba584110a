using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Loading
{
    public enum LoadGroupType
    {
        TypeA,
    }
}
