using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A bend between two flat plates of a folded plate.</summary>
    [DataContract]
    [Serializable]
    public class BendData
    {
        [DataMember]
        public int StartPlateNumber { get; set; }

        [DataMember]
        public int EndPlateNumber { get; set; }

        [DataMember]
        public double Radius { get; set; }

        [DataMember]
        public Point3D SideBoundary1Start { get; set; }

        [DataMember]
        public Point3D SideBoundary1End { get; set; }

        [DataMember]
        public Point3D SideBoundary2Start { get; set; }

        [DataMember]
        public Point3D SideBoundary2End { get; set; }

        [DataMember]
        public Vector3D PlanNormal { get; set; }

        [DataMember]
        public Vector3D EndFaceNormal1 { get; set; }

        // the plate numbers and boundary points under the other names callers use
        [XmlIgnore]
        public int Plate1Id { get => StartPlateNumber; set => StartPlateNumber = value; }

        [XmlIgnore]
        public int Plate2Id { get => EndPlateNumber; set => EndPlateNumber = value; }

        [XmlIgnore]
        public Point3D Point1OfSideBoundary1 { get => SideBoundary1Start; set => SideBoundary1Start = value; }

        [XmlIgnore]
        public Point3D Point2OfSideBoundary1 { get => SideBoundary1End; set => SideBoundary1End = value; }

        [XmlIgnore]
        public Point3D Point1OfSideBoundary2 { get => SideBoundary2Start; set => SideBoundary2Start = value; }
    }
}
