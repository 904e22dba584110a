using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.CheckResult
{
    [DataContract]
    [Serializable]
    public class ConcreteSLSCheckResultStiffnessEc2 : ConcreteSLSCheckResultStiffness
    {
    }
}
