/*
 * A serializable pair of a check type and its display name, plus an equality comparer for OneCheck
 * values. OneDefinedTypeCheck can be built with defaults, from given values, or by copying another
 * instance. Its static Copy writes over the fields of an instance that already exists.
 * OneCheckComparer matches checks on their combination and their reference, and its hash uses the
 * same two fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace DRDModeler.Data
{
    [DataContract]
    public class OneDefinedTypeCheck
    {
        public OneDefinedTypeCheck()
        {
            // The defaults are NotDefined and an empty name, so a new instance never has a null
            // name.
            Check = CheckSLSType.NotDefined;
            CheckName = string.Empty;
        }

		public OneDefinedTypeCheck(OneDefinedTypeCheck oneDefinedTypeCheck)
		{
			Check = oneDefinedTypeCheck.Check;
			CheckName = oneDefinedTypeCheck.CheckName;
		}

		public OneDefinedTypeCheck(CheckSLSType check, string checkName)
        {
            Check = check;
            CheckName = checkName;
        }
        [DataMember]
        public CheckSLSType Check { get; set; }

        [DataMember]
        public string CheckName { get; set; }

		/// <summary>
		/// Writes into the existing target instead of creating a new one, so anything holding a
		/// reference to that target sees the new values.
		/// </summary>
		public static void Copy(OneDefinedTypeCheck from, OneDefinedTypeCheck to)
		{
			to.Check = from.Check;
			to.CheckName = from.CheckName; 
		}
	}

    class OneCheckComparer : IEqualityComparer<OneCheck>
    {
        public OneCheckComparer()
        {
        }

        public bool Equals(OneCheck x, OneCheck y)
        {            
            // A check whose CheckReference is null is not equal to any check, not even to itself.
            // Hash sets and Distinct therefore keep each such check as a separate item.
            return x.PredefinedCheckCombination == y.PredefinedCheckCombination &&
                   x.CheckReference != null && y.CheckReference != null && x.CheckReference.Equals(y.CheckReference);
        }

        public int GetHashCode(OneCheck instance)
        {
            int iHash = instance.PredefinedCheckCombination.GetHashCode();

            // A null reference adds nothing to the hash, so the hash is just the combination's
            // hash.
            if (instance.CheckReference != null)
            {
                iHash = iHash ^ instance.CheckReference.GetHashCode();
            }

            return iHash;            
        }
    }

    public class CombiAndValuepressionComparer
    {
        public CombiAndValuepressionComparer()
        {

        }
    }
}
