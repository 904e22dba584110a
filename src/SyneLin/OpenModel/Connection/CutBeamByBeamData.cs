using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>A cut of one object by another.</summary>
    [DataContract]
    [Serializable]
    public class CutBeamByBeamData : OpenElementId
    {
        [DataMember]
        public ReferenceElement ModifiedObject { get; set; }

        [DataMember]
        public ReferenceElement CuttingObject { get; set; }

        [DataMember]
        public bool IsWeld { get; set; }

        [DataMember]
        public CutMethod CutMethod { get; set; }

        [DataMember]
        public CutOrientation Orientation { get; set; }

        [DataMember]
        public DistanceComparison PlaneOnCuttingObject { get; set; }

        [DataMember]
        public double Offset { get; set; }

        [DataMember]
        public WeldType WeldType { get; set; }

        [DataMember]
        public double WeldThickness { get; set; }

        /// <summary>The part of the member the cut removes.</summary>
        [DataMember]
        public CutMethod CutPart { get; set; }

        /// <summary>Ids of the cut beam (or plate) and of the beam that cuts it, for the callers that give ids, not references.</summary>
        [DataMember]
        public int BeamId { get; set; }

        [DataMember]
        public int ReferenceBeamId { get; set; }

        /// <summary>Whether the cut is made even where the objects do not meet.</summary>
        [DataMember]
        public bool CutAnyway { get; set; }

        // the method, modified object, orientation and plane comparison under the other names callers use
        [System.Xml.Serialization.XmlIgnore]
        public CutMethod Method { get => CutMethod; set => CutMethod = value; }

        [System.Xml.Serialization.XmlIgnore]
        public ReferenceElement ModelObject { get => ModifiedObject; set => ModifiedObject = value; }

        [System.Xml.Serialization.XmlIgnore]
        public CutOrientation CutOrientation { get => Orientation; set => Orientation = value; }

        [System.Xml.Serialization.XmlIgnore]
        public DistanceComparison Distance1Comparison { get => PlaneOnCuttingObject; set => PlaneOnCuttingObject = value; }
    }
}
