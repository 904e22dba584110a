using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    [DataContract]
    [Serializable]
    public class TimeAxis
    {
        [DataMember]
        public double CreepTime { get; set; }

        [DataMember]
        public List<TimePoint> Times { get; set; } = new List<TimePoint>();
    }
}
