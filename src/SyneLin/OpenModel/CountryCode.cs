using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;

namespace SyneLin.OpenModel
{
    /// <summary>The design code (country) of a model.</summary>
    public enum CountryCode
    {
        ECEN,
        American,
        Canada,
        Australia,
        RUS,
        CHN,
        India,
        HKG,
        SIA,
        AT,
        CA,
        CZ,
        DE,
        ES,
        FR,
        GB,
        HU,
        Netherlands,
        Singapore,
        Malaysia,
        Taiwan,
        Denmark,
        None,
        // the codes under the other names callers use
        USA = American,
        US = American,
        Eurocode = ECEN,
        EU = ECEN,
    }
}
