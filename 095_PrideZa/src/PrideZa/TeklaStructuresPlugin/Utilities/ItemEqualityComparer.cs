using PrideZa.BIM.Common;
using System.Collections.Generic;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Utilities
{
    /// <summary>
    /// BIM object comparare, which compares by identifer (guid)
    /// </summary>
    public class ItemEqualityComparer : IEqualityComparer<Item>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ItemEqualityComparer() { }

        /// <summary>
        /// Compare items identifiers guid
        /// </summary>
        /// <param name="x">item 1</param>
        /// <param name="y">item 2</param>
        public bool Equals(Item x, Item y)
        {
            // An item that is not a ModelObject never equals anything, not even itself, so such
            // items are never merged as duplicates.
            ModelObject itemTekla1 = x as ModelObject;
            if (itemTekla1 == null)
            {
                return false;
            }
            var guid1 = itemTekla1.Identifier;

            ModelObject itemTekla2 = y as ModelObject;
            // A y that is not a ModelObject gives a null identifier, leaving the result to the
            // identifier's Equals.
            var guid2 = itemTekla2?.Identifier;

            return guid1.Equals(guid2);
        }

        /// <summary>
        /// Writes only references ids as object has to be considered equal only based on reference.
        /// </summary>
        /// <param name="obj">item</param>
        /// <returns>ids hash code</returns>
        public int GetHashCode(Item obj)
        {
            // Non-ModelObject items all hash to 0; this stays consistent with Equals because they
            // never compare equal.
            ModelObject itemTekla1 = obj as ModelObject;
            if (itemTekla1 == null)
            {
                return 0;
            }

            // Hashes the identifier, not the instance, so two objects read separately for the same
            // model item land in the same bucket.
            return itemTekla1.Identifier.GetHashCode();
        }
    }
}
