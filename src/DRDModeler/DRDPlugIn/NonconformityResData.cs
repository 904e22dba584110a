/*
 * Defines two data-contract check results built on BaseCheckResData: one describes a nonconformity
 * with a description, severity, item names and a table-presence flag, the other carries an area
 * value. Copy first calls BaseCheckResData.Copy for inherited members, then assigns this type's
 * fields.
 */
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    [DataContract]
    public class NonconformityResData : BaseCheckResData
    {
        public NonconformityResData() { }
        public NonconformityResData(CodeType code) : base(code) { }

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int Severity { get; set; }
        [DataMember]
        public List<string> ItemNames { get; set; }
        [DataMember]
        public bool PresentInNoncTable { get; set; }

        public static void Copy(NonconformityResData from, NonconformityResData to)
        {
            BaseCheckResData.Copy(from, to);

            to.Description = from.Description;
            to.Severity = from.Severity;
            // A new list is built so that later edits to either object's ItemNames do not show in
            // the other. A null source yields an empty list, so the target never ends up null
            // here.
            to.ItemNames = from.ItemNames != null ? new List<string>(from.ItemNames) : new List<string>();
            to.PresentInNoncTable = from.PresentInNoncTable;
        }


    }



    [DataContract]
    public class AreaOptimizationResData : BaseCheckResData
    {
        public AreaOptimizationResData() { }
        public AreaOptimizationResData(CodeType code) : base(code) { }

        [DataMember]
        public double Area { get; set; }

    }

}
