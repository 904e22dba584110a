/*
 * A serializable result record that pairs an item name with its info text. It also carries a check
 * context that stays in memory and is not serialized.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
    [DataContract]
    public class ProjectCheckResData : BaseCheckResData
    {
        /// <summary>
        /// Nothing is the zero value, so it is what an unset CheckContext reads as.
        /// </summary>
        public enum Context
        {
            Nothing = 0,
            WeldModel = 1,
            Code = 2,
        }

        [DataMember]
        public string Item { get; set; }

        [DataMember]
        public string ItemInfo { get; set; }

        /// <summary>
        /// This property has no DataMember attribute, so it is not serialized. A deserialized
        /// instance always reads as Nothing.
        /// </summary>
        public Context CheckContext { get; set; }

        public static void Copy(ProjectCheckResData from, ProjectCheckResData to)
        {
            to.CopyPropertiesFrom(from);
        }
    }
}
