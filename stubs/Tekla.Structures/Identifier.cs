// Stands in for the Tekla Structures API's object identifier (host program's API, not rebuilt):
// a model object's number (ID) and its global id (GUID), given out when an object is inserted.
using System;

namespace Tekla.Structures
{
    public class Identifier
    {
        public Identifier()
        {
        }

        public Identifier(int id)
        {
            ID = id;
        }

        public Identifier(Guid guid)
        {
            GUID = guid;
        }

        public Identifier(string guid)
        {
            GUID = Guid.TryParse(guid, out Guid g) ? g : Guid.Empty;
        }

        public int ID { get; set; }

        public Guid GUID { get; set; }

        /// <summary>Valid once it names an object: it has a number or a global id.</summary>
        public bool IsValid() => ID > 0 || GUID != Guid.Empty;

        public override bool Equals(object obj)
        {
            if (!(obj is Identifier other))
            {
                return false;
            }

            if (GUID != Guid.Empty && other.GUID != Guid.Empty)
            {
                return GUID == other.GUID;
            }

            return ID == other.ID;
        }

        public override int GetHashCode() => ID != 0 ? ID : GUID.GetHashCode();

        public override string ToString() => GUID != Guid.Empty ? GUID.ToString() : ID.ToString();
    }
}
