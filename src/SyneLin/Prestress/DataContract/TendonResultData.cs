using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace SyneLin.Prestress.DataContract
{
    /// <summary>
    /// Result of a tendon calculation or of a tendon picked in the DXF selector: the tendon
    /// polylines, each with its value.
    /// </summary>
    [DataContract]
    public class TendonResultData
    {
        public TendonResultData()
        {
            TendonResult = new List<Tuple<Polyline, double>>();
        }

        /// <summary>The tendons: a polyline of each with its value; entries may be null.</summary>
        [DataMember]
        public List<Tuple<Polyline, double>> TendonResult { get; set; }
    }
}
