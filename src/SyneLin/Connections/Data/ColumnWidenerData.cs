using System.Runtime.Serialization;
using SyneLin.Connections.Data.Annotations;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored data of a column widener operation; the data behind <see cref="IColumnWidenerParam"/>.</summary>
    [DataContract]
    public class ColumnWidenerData : PlateDataBase
    {
        public ColumnWidenerData()
        {
            Weld = new WeldData();
        }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public PositionCode PositionCode { get; set; }

        [DataMember]
        public PlateShapeCode WidenerShapeCode { get; set; }

        [DataMember]
        public int SegmentPartCode { get; set; }

        [DataMember]
        public double ShapeParam1 { get; set; }

        [DataMember]
        public double ShapeParam2 { get; set; }

        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }
    }
}
