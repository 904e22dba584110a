/*
 * Carries boolean cover-setup options as data-contract members so they can be serialized.
 */
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
    [DataContract]
    public class CoversSetupData
    {

        /// <summary>
        /// Sets AllEdgesCover and LabelEdges on and the others off. The data-contract serializer
        /// skips constructors, so deserialized instances lacking these members read false.
        /// </summary>
        public CoversSetupData()
        {
            this.TestBool = false;
            this.AllEdgesCover = true;
            this.LabelEdges = true;
            this.DrawReinforcement = false;
        }
        [DataMember]
        public bool TestBool { get; set; }
        [DataMember]
        public bool AllEdgesCover { get; set; }
        [DataMember]
        public bool LabelEdges { get; set; }
        [DataMember]
        public bool DrawReinforcement { get; set; }
        [DataMember]
        public bool DrawCoverLine { get; set; }
        [DataMember]
        public bool CssDimLines { get; set; }
    }
}
