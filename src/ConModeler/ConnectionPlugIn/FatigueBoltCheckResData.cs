using CI;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Unlike the plate, bolt and buckling result types, this class carries no [DataContract].
	/// </summary>
	public class FatigueBoltCheckResData : BaseCheckResData
    {
        /// <summary>
        /// Leaves ForcesAllLoadCases and the strings null, so code reading forces per load case
        /// must check for null first.
        /// </summary>
        public FatigueBoltCheckResData() 
        {
		}
        /// <summary>
        /// Name of bolt/anchor segment
        /// </summary>
        [DataMember()]
        public string BoltAssemblyName { get; set; }

        /// <summary>
        /// Forces dictionary: key - load case ID. From it stress ratios from load cases can be obtained.
        /// </summary>
        [DataMember()]
        public IDictionary<int, float[]> ForcesAllLoadCases { get; set; }

        /// <summary>
        /// Describes, if a hole is slotted.
        /// </summary>
        [DataMember()]
        public bool SlottedHole { get; set; }

        /// <summary>
        /// Para: normal stress
        /// </summary>
        [DataMember()]
        public double NormalStress { get; set; }
        
        /// <summary>
        /// Para: shear stress
        /// </summary>
        [DataMember()]
        public double ShearStress { get; set; }

        /// <summary>
        /// Plate name corresponding to this bolt.
        /// </summary>
        [DataMember()]
        public string PlateName { get; set; }

        /// <summary>
        /// Bolt length.
        /// </summary>
        [DataMember()]
        public double Length { get; set; }

        /// <summary>
        /// Fills to in place, so other references to it see the copied values.
        /// </summary>
        public static void Copy(FatigueBoltCheckResData from, FatigueBoltCheckResData to)
        {
			to.CopyPropertiesFrom(from);
		}
	}
}
