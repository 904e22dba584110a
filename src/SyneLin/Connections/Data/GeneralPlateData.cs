/*
 * Holds the serializable settings of a general plate: its shape and four shape parameters or a
 * custom region, its placement relative to a joint, member or plate, and its weld. Each property
 * is a data member, and the path properties name through their attributes the model item type they
 * refer to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media.Media3D;
using SyneLin.Connections.Data.Annotations;
using SyneLin.Connections.Model;
using SyneLin.GeometricItems;

namespace SyneLin.Connections.Data
{
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class GeneralPlateData : PlateDataBase
    {
        /// <summary>
        /// Only shape and weld get defaults here; DataContractSerializer does not run this
        /// constructor when deserializing, so these apply just to plates created in code.
        /// </summary>
        public GeneralPlateData()
        {
            Shape = PlateShapeCode.Rectangular;
            Weld = new WeldData();
        }
        [DataMember]
        public PlateShapeCode Shape { get; set; }
        [DataMember]
        public double ShapeParam1 { get; set; }
        [DataMember]
        public double ShapeParam2 { get; set; }
        [DataMember]
        public double ShapeParam3 { get; set; }
        [DataMember]
        public double ShapeParam4 { get; set; }
        [DataMember]
        public GeometricItems.Region CustomGeometry { get; set; }
        /// <summary>
        /// Stays null unless assigned, and nothing here fixes how many values it holds.
        /// </summary>
        [DataMember]
        public IEnumerable<double> CoordSystem { get; set; }
        [DataMember]
        public PlateRelatedTo LocRelatedTo { get; set; }
        [DataMember]
        public Point3D LocJointPoint { get; set; }
        [DataMember]
        public Point3D LocJointRotation { get; set; }
        /// <summary>
        /// Stored as a path string instead of an object reference.
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string LocMemberPath { get; set; }
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string LocPlatePath { get; set; }
        [DataMember]
        public ConnectionPartType LocType { get; set; }
        [DataMember]
        public PositionCode LocLocation { get; set; }
        [DataMember]
        public double LocXposition { get; set; }
        [DataMember]
        public double LocYposition { get; set; }
        [DataMember]
        public double LocPitch { get; set; }
        [DataMember]
        public double LocRotation { get; set; }
        [DataMember]
        public bool LocIsWelded { get; set; }
        [DataMember]
        public int PlateEdgeInx { get; set; }
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }
     
        [DataMember]
        public string OriginalModelId { get; set; }
        [DataMember]
        public PlateType PlateType { get; set; }
    }
}
