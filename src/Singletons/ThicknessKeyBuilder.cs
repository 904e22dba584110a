/*
 * Compares two IPBush20 objects through static helper accessors and treats them as the same when
 * every read value matches. Nineteen values are read from each object in a fixed order. Sixteen go
 * through AreClose with tolerances from 0.1 down to 1e-16, and three are compared with ==. The
 * first mismatch ends the nested chain at the final return false. Every object hashes to 1, so a
 * hashed collection using this comparer settles equality through Equals alone.
 */
using AnalysisModel;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// Implements IEqualityComparer on IPBush20 itself, so an instance is handed to a collection
    /// rather than used as a key.
    /// </summary>
    internal class ThicknessKeyBuilder : IEqualityComparer<IPBush20>
    {
        /// <summary>
        /// Tolerance 0.1 applies to the Holder128, InstanceHolder1064, InstanceHolder0049,
        /// InstanceHolder0055 and SingletonHolder0088 values. Tolerance 1e-8 applies to
        /// InstanceHolder0394, SelfHolder059, SingletonHolder0174, Sentinel021 and
        /// SingletonHolder54. Tolerance 1e-4 applies to SingletonHolder1275 and the four values
        /// after InstanceHolder14.
        /// </summary>
        public bool Equals(IPBush20 x, IPBush20 y)
        {
            // Order only decides which accessors run: once a pair differs, the later accessors are
            // not called for either object.
            if (AreClose(Holder128.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                Holder128.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.1))
            {
                if (AreClose(InstanceHolder1064.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                    InstanceHolder1064.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.1))
                {
                    if (
                        AreClose(InstanceHolder0049.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                            InstanceHolder0049.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.1))
                    {
                        if (
                            AreClose(InstanceHolder0394.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                                InstanceHolder0394.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.00000001))
                        {
                            if (AreClose(InstanceHolder0055.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                                InstanceHolder0055.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.1))
                            {
                                if (AreClose(SelfHolder059.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                                    SelfHolder059.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.00000001))
                                {
                                    if (
                                        AreClose(SingletonHolder0088.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                                            SingletonHolder0088.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.1))
                                    {
                                        if (
                                            AreClose(SingletonHolder0174.c4b4a9b57e2cf43911d0d352e2916ab93(x),
                                                SingletonHolder0174.c4b4a9b57e2cf43911d0d352e2916ab93(y), 0.00000001))
                                        {
                                            // This is compared with == rather than AreClose, so
                                            // AreClose's special-value tests and tolerance do not
                                            // apply.
                                            if (InstanceHolder282.c4b4a9b57e2cf43911d0d352e2916ab93(x) == InstanceHolder282.c4b4a9b57e2cf43911d0d352e2916ab93(y))
                                            {
                                                if (
                                                    AreClose(
                                                        Sentinel021.c4b4a9b57e2cf43911d0d352e2916ab93(x), Sentinel021.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                        0.00000001))
                                                {
                                                    if (
                                                        AreClose(
                                                            SingletonHolder54.c4b4a9b57e2cf43911d0d352e2916ab93(x), SingletonHolder54.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                            0.00000001))
                                                    {
                                                        // Two checks share one if: SingletonHolder1275
                                                        // within 1e-4 and InstanceHolder06811 by ==.
                                                        if (
                                                        AreClose(
                                                            SingletonHolder1275.c4b4a9b57e2cf43911d0d352e2916ab93(x), SingletonHolder1275.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                            0.0001) &&
                                                     InstanceHolder06811.c4b4a9b57e2cf43911d0d352e2916ab93(x) == InstanceHolder06811.c4b4a9b57e2cf43911d0d352e2916ab93(y))
                                                        {
                                                            // InstanceHolder14 is the third value compared
                                                            // exactly.
                                                            if (InstanceHolder14.c4b4a9b57e2cf43911d0d352e2916ab93(x) == InstanceHolder14.c4b4a9b57e2cf43911d0d352e2916ab93(y))
                                                            {
                                                                if (AreClose(
                                                                    SingletonHolder0503.c4b4a9b57e2cf43911d0d352e2916ab93(x), SingletonHolder0503.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                                    0.0001))
                                                                {
                                                                    if (AreClose(
                                                                         SingletonHolder1106.c4b4a9b57e2cf43911d0d352e2916ab93(x), SingletonHolder1106.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                                         0.0001))
                                                                    {
                                                                        if (AreClose(
                                                                            InstanceHolder50.c4b4a9b57e2cf43911d0d352e2916ab93(x), InstanceHolder50.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                                            0.0001))
                                                                        {
                                                                            if (AreClose(
                                                                                InstanceHolder45.c4b4a9b57e2cf43911d0d352e2916ab93(x), InstanceHolder45.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                                                0.0001))
                                                                            {
                                                                                // The last value is checked with 1e-16, by far the
                                                                                // tightest tolerance in the chain, and its result is
                                                                                // returned directly.
                                                                                return AreClose(
                                                                                   SelfInstanceHolder104.c4b4a9b57e2cf43911d0d352e2916ab93(x), SelfInstanceHolder104.c4b4a9b57e2cf43911d0d352e2916ab93(y),
                                                                                   0.0000000000000001);
                                                                            }
                                                                        }

                                                                    }
                                                                }

                                                            }
                                                        }

                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached from any failed step, since none of the nested ifs has an else.
            return false;
        }

        /// <summary>
        /// A constant hash keeps GetHashCode consistent with tolerance matching, because two values
        /// within 0.1 of each other could otherwise hash differently. The cost is that all objects
        /// share one bucket, so a HashSet or Dictionary lookup compares against each stored item in
        /// turn.
        /// </summary>
        public int GetHashCode(IPBush20 obj)
        {
            return 1;
        }

        private static bool AreClose(double value1, double value2,
            double tolerance)
        {
            // The InstanceHolder0423 test is applied to value1 only. When it holds, the pair
            // matches exactly when value2 passes the same test, and no tolerance is used. For
            // example, value1 passing and value2 failing returns false at once.
            if (InstanceHolder0423.c949c1f9717b25ab294829b24496140f0(value1))
            {
                return InstanceHolder0423.c949c1f9717b25ab294829b24496140f0(value2);
            }

            // The same rule applies with SlotHolder126. If value1 passes neither test, value2 is
            // not checked by either one and goes straight to the tolerance helper.
            if (SlotHolder126.c949c1f9717b25ab294829b24496140f0(value1))
            {
                return SlotHolder126.c949c1f9717b25ab294829b24496140f0(value2);
            }

            // Values that pass neither test are compared by the InstanceHolder0543 helper with the
            // tolerance passed in from Equals.
            return InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(value1, value2, tolerance);
        }
    }
}
