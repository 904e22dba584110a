using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a tongue plate operation; the data behind <see cref="ITonguePlateParam"/>.</summary>
    [DataContract]
    public class TonguePlateData : PlateDataBase
    {
        public TonguePlateData()
        {
            ShapeData = new List<PlateEditorData>();
            PlateWeld = new WeldData();
            Weld = new WeldData();
            TonguePlateWeld = new WeldData();
            LidWeld = new WeldData();
            Fastening = new FasteningData();
        }

        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string ConnectedMemberPath { get; set; }

        [DataMember]
        public AddedMemberPartCode RemainingPart { get; set; }

        [DataMember]
        public ConnectedToType ConnectedTo { get; set; }

        /// <summary>Material of the connecting plate.</summary>
        [DataMember]
        public string ConPltMaterialName { get; set; }

        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string BottomObjectPath { get; set; }

        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string SideObjectPath { get; set; }

        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string ConnectedToPlatePath { get; set; }

        [DataMember]
        public double PlateThickness { get; set; }

        [DataMember]
        public double PlateWidth { get; set; }

        [DataMember]
        public double PlateHeight { get; set; }

        [DataMember]
        public double PlatePositionX { get; set; }

        [DataMember]
        public double PlateAngle { get; set; }

        [DataMember]
        public PlateShapeCode PlateShapeCode { get; set; }

        [DataMember]
        public double PlateShapeParam1 { get; set; }

        [DataMember]
        public double PlateShapeParam2 { get; set; }

        [DataMember]
        public double ConnectionXposition { get; set; }

        [DataMember]
        public double ConnectionTongueLength { get; set; }

        [DataMember]
        public double ConnectionTongueWidth { get; set; }

        [DataMember]
        public double ConnectionTongueExcentricity { get; set; }

        [DataMember]
        public PositionCode ConnectionAlignment { get; set; }

        [DataMember]
        public TongueType ConnectionTongueType { get; set; }

        [DataMember]
        public double ConnectionOverlap { get; set; }

        [DataMember]
        public double ConnectionLidThickness { get; set; }

        /// <summary>Lid offsets, as text.</summary>
        [DataMember]
        public string ConnectionLidOffsets { get; set; }

        [DataMember]
        public PlateShapeCode ConnectionLidShape { get; set; }

        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        [DataMember]
        public double InsideWeldLength { get; set; }

        /// <summary>Weld of the new gusset plate.</summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData PlateWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData TonguePlateWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData LidWeld { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        public FasteningData Fastening { get; set; }
    }
}
