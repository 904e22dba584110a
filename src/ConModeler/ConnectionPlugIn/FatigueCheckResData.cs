using CI;
using SyneLin.Connections.Data;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// CheckResultsData stores this type in both FatigueChecks and FatigueSectionsChecks. Like the
	/// bolt fatigue type, it carries no [DataContract].
	/// </summary>
	public class FatigueCheckResData : BaseCheckResData
	{
        /// <summary>
        /// Starts both stress diagrams and PlateUID as empty lists, so results can be appended
        /// without null checks. SectionLine and the strings stay null.
        /// </summary>
        public FatigueCheckResData()
        {
            StressDiagram = new List<double[]>();
            StressDiagramTau = new List<double[]>(); 
            PlateUID = new List<int>();
        }
        /// <summary>
        /// used for export stress ranges
        /// </summary>
        [DataMember()]
        public List<double[]> StressDiagram { get; set; }

        /// <summary>
        /// used for export stress ranges
        /// </summary>
        [DataMember()]
        public List<double[]> StressDiagramTau { get; set; }

        /// <summary>
        /// not used
        /// </summary>
        public int ReferencedUID { get; set; }

        /// <summary>
        /// used for all fatigue items
        /// </summary>
        [DataMember()]
        public List<int> PlateUID { get; set; }

        /// <summary>
        /// Para: JoinedItemName
        /// </summary>
        [DataMember()]
        public string JoinedItemName { get; set; }

        /// <summary>
        /// used only for fatigue welds. Define Butt/Fillet weld.
        /// </summary>
        [DataMember()]
        public WeldTypeCode WeldType2 { get; set; }

        /// <summary>
        /// designed Thickness
        /// </summary>
        [DataMember()]
        public double DesignedThickness { get; set; }

        /// <summary>
        /// max normal stress, used for design fatigue strength determination (ref [4])
        /// </summary>
        [DataMember()]
        public double NormalStress { get; set; }

        /// <summary>
        /// max shear stress, used for design fatigue strength determination (ref [4])
        /// </summary>
        [DataMember()]
        public double ShearStress { get; set; }

        /// <summary>
        /// second normal stress, used for fatigue design check of welds only
        /// </summary>
        [DataMember()]
        public double NormalStress2 { get; set; }
        
        /// <summary>
        /// second shear stress, used for fatigue design check of welds only
        /// </summary>
        [DataMember()]
        public double ShearStress2 { get; set; }


        [DataMember()]
        public string PlateName { get; set; }

        [DataMember()]
        public double Length { get; set; }

        [DataMember()]
        public double OriginId { get; set; }

        /// <summary>
        /// first List - for bolted connections. 
        /// Section lines are two lists of points defining the same section of a plate in two plates connected by bolts.
        /// </summary>
        [DataMember()]
        public List<List<Point3D>> SectionLine { get; set; }
        /// <summary>
        /// Fills to in place rather than creating a new instance.
        /// </summary>
        public static void Copy(FatigueCheckResData from, FatigueCheckResData to)
        {
			to.CopyPropertiesFrom(from);
		}
	}
}
