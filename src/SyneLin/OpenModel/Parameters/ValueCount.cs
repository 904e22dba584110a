using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Parameters
{
    /// <summary>A value repeated Count times.</summary>
    [DataContract]
    [Serializable]
    public class ValueCount
    {
        [DataMember]
        public double Value { get; set; }

        [DataMember]
        public int Count { get; set; }

        /// <summary>The value once.</summary>
        public static ValueCount Create(double value)
        {
            return Create(value, 1);
        }

        /// <summary>The value repeated count times; null when count is not positive.</summary>
        public static ValueCount Create(double value, int count)
        {
            if (count <= 0)
            {
                return null;
            }

            return new ValueCount { Value = value, Count = count };
        }
    }
}
