/*
 * Data contracts that carry load case calculation results. Each LoadCaseResult ties a design id
 * and a load case id to a solver input file string. CalculateAllResult gathers these entries in
 * one list so they can be serialized together.
 */
using System.Collections.Generic;

namespace DRDModeler.Data
{
    [System.Runtime.Serialization.DataContract]
    public class LoadCaseResult
    {
        public LoadCaseResult() { }

        [System.Runtime.Serialization.DataMember]
        public int DRDesignId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int LoadCaseId { get; set; }

		[System.Runtime.Serialization.DataMember]
		public string SolverInputFile { get; set; }
	}

    [System.Runtime.Serialization.DataContract]
    public class CalculateAllResult
    {
        public CalculateAllResult()
        {
            // The list starts empty rather than null, so a caller can add entries to a new
            // instance right away.
            CalculatedLoadceses= new List<LoadCaseResult>();
        }

		[System.Runtime.Serialization.DataMember]
		public List<LoadCaseResult> CalculatedLoadceses { get; set; }
	}


}
