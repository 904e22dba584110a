/*
 * Holds two material diagrams, a diameter and two factors in readonly fields, with a nested
 * IEqualityComparer that lets hashed collections match keys. Equality needs the same diagram
 * objects and all three numbers within 1e-05, while the hash uses only the diagrams.
 */
using CI.DataModel;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    internal class BarCacheKey
    {
        public BarCacheKey(IMaterialDiagramConcrete concreteDiagram, IMaterialDiagram diagram, double diameter, double firstFactor, double secondFactor)
        {
            this.concreteDiagram = concreteDiagram;
            this.diagram = diagram;
            this.diameter = diameter;
            this.secondFactor = secondFactor;
            this.firstFactor = firstFactor;
        }

        private readonly IMaterialDiagramConcrete concreteDiagram;
        private readonly IMaterialDiagram diagram;
        private readonly double diameter;
        private readonly double firstFactor;

        private readonly double secondFactor;

        internal class ConcreteSectionKeyComparer : IEqualityComparer<BarCacheKey>
        {
            /// <summary>
            /// Two nulls count as equal. Exactly one null falls through to the next check and
            /// returns false.
            /// </summary>
            public bool Equals(BarCacheKey x, BarCacheKey y)
            {
                if (y == null)
                {
                    if (x == null)
                    {
                        return true;
                    }
                }

                if (x == null || y == null)
                {
                    return false;
                }

                if (ReferenceEquals(x.concreteDiagram, y.concreteDiagram) &&
                    ReferenceEquals(x.diagram, y.diagram))
                {
                    // Each number goes to the InstanceHolder0543 helper with tolerance 1e-05, and
                    // && stops at the first pair that fails.
                    if (InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.diameter,
                        y.diameter, 1e-05) &&
                    InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.firstFactor,
                        y.firstFactor, 1e-05))
                    {
                        return InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.secondFactor,
                            y.secondFactor, 1e-05);
                    }

                }

                return false;

            }

            /// <summary>
            /// The concrete diagram's hash fills the low bits, and the second diagram's hash is
            /// shifted left by 16 and ORed in. The tolerance-matched numbers play no part.
            /// </summary>
            public int GetHashCode(BarCacheKey obj)
            {
                return InstanceHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(obj.concreteDiagram as IModelItem) |
                    InstanceHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(obj.diagram as IModelItem) << 16;
            }
        }
    }
}
