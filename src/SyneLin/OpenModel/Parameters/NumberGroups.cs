using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Parameters
{
    /// <summary>Groups of repeated values (e.g. bolt rows and columns): one list of value counts a group.</summary>
    [Serializable]
    public class NumberGroups : List<List<ValueCount>>
    {
        /// <summary>One group holding the value once.</summary>
        public static NumberGroups Create(double value)
        {
            return Create(new[] { value });
        }

        /// <summary>One group holding each value once, in order.</summary>
        public static NumberGroups Create(double[] values)
        {
            return Create(values.Select(v => ValueCount.Create(v)));
        }

        /// <summary>One group of the given value counts; null entries are left out.</summary>
        public static NumberGroups Create(IEnumerable<ValueCount> values)
        {
            NumberGroups groups = new NumberGroups();
            groups.Add(values.Where(v => v != null).ToList());
            return groups;
        }
    }
}
