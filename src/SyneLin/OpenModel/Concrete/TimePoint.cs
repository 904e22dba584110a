using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Concrete
{
    /// <summary>One time of the time axis of a concrete member.</summary>
    [DataContract]
    [Serializable]
    public class TimePoint
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Stage { get; set; }

        [DataMember]
        public double Age { get; set; }

        [DataMember]
        public bool Prestressing { get; set; }

        [DataMember]
        public bool LastConstructionStage { get; set; }

        [DataMember]
        public bool AllowCheckInAgeLess3Days { get; set; }

        [DataMember]
        public bool Fix2DRotation { get; set; }
    }
}
