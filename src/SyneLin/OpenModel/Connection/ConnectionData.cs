using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Connection
{
    /// <summary>The items of one connection: beams, plates, cuts, welds, bolt and anchor grids.</summary>
    [DataContract]
    [Serializable]
    public class ConnectionData
    {
        [DataMember]
        public int ConNo { get; set; }

        [DataMember]
        public List<BeamData> Beams { get; set; } = new List<BeamData>();

        [DataMember]
        public List<PlateData> Plates { get; set; } = new List<PlateData>();

        [DataMember]
        public List<CutBeamByBeamData> CutBeamByBeams { get; set; } = new List<CutBeamByBeamData>();

        [DataMember]
        public List<WeldData> Welds { get; set; } = new List<WeldData>();

        [DataMember]
        public List<BoltGrid> BoltGrids { get; set; } = new List<BoltGrid>();

        [DataMember]
        public List<AnchorGrid> AnchorGrids { get; set; } = new List<AnchorGrid>();

        [DataMember]
        public List<FoldedPlateData> FoldedPlates { get; set; } = new List<FoldedPlateData>();

        /// <summary>The number of the connection (the same value as ConNo).</summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public int Id
        {
            get { return ConNo; }
            set { ConNo = value; }
        }

        /// <summary>The cuts under the other name callers use.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<CutBeamByBeamData> CutBeamByBeamData { get => CutBeamByBeams; set => CutBeamByBeams = value; }
    }
}
