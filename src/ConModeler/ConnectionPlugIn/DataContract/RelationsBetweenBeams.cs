/*
 * Describes how two beams meet: a topology string plus the cross-section types of the main and the
 * connected member.
 */
using System.Runtime.Serialization;
using GALVENO.StructModel.Libraries.CrossSection;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    [DataContract]
    public class RelationsBetweenBeams
    {
        /// <summary>
        /// These are the allowed Topology strings; note that X holds "Cross", not "X".
        /// </summary>
        public const string Corner = "Corner";
        public const string T = "T";
        public const string T2 = "T2";
        public const string Line = "Line";
        public const string X = "Cross";

        [DataMember]
        public string Topology { get; set; }

        [DataMember]
        public CrossSectionType ConnectedMemberCSS { get; set; }

        [DataMember]
        public CrossSectionType MainMemberCSS { get; set; }
    }
}
