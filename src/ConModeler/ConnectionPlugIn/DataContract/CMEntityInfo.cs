/*
 * Serializable record of one connection entity: its IDs, operation numbers, parent link and a list
 * of associated entities of the same type. Because of that list, one instance can carry a whole
 * tree of entities.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    [DataContract]
    public class CMEntityInfo
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int UniqueID { get; set; }
        [DataMember]
        public EntityType EntityType { get; set; }
        [DataMember]
        public int OperationID { get; set; }
        [DataMember]
        public int OperationSubID { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int ParentEntityID { get; set; }
        [DataMember]
        public int UncoiledPlateID { get; set; }
        /// <summary>
        /// Has no [DataMember], so DataContractSerializer leaves it out and it comes back at its
        /// default value after a round trip.
        /// </summary>
        public ConnectionPartType PartType { get; set; }
        [DataMember]
        public int PlateIndex { get; set; }

        [DataMember]
        public List<CMEntityInfo> AssociatedEntities
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
