using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Result
{
    public enum LoadingType
    {
        LoadCase,
        MemberCase,
        MemberCombi,
        Result1D,
    }
}
