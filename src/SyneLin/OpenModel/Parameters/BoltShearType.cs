using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Parameters
{
    public enum BoltShearType
    {
        Unspecified,
        Bearing,
        FrictionBearing,
        ThreadIncludedInShearPlane,
        InBasicMaterial,
        InBolts,
        Direct,
        Reverse,
        PlacedIn_Loaded,
        FixedThread,
        SomeBoltsHaveThreadsInShearPlane,
        TensionOnly,
        TensionShear,
    }
}
