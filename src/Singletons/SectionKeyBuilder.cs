/*
 * Holds a concrete diagram, a reinforcing-steel diagram, a diameter and three parameters, and
 * offers a nested IEqualityComparer for hashed collections. Keys are equal only when both diagrams
 * are the same objects and all four numbers are close, the last under a tighter tolerance. Hashing
 * uses just the diagrams, so numeric differences are settled in Equals.
 */
using CI.DataModel;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    internal class SectionKeyBuilder
    {
        public SectionKeyBuilder(IMaterialDiagramConcrete concreteDiagram, IMaterialDiagramReinfSteel diagram, double diameter, double firstParameter, double secondParameter, double thirdParameter)
        {
            this.concreteDiagram = concreteDiagram;
            this.diagram = diagram;
            this.diameter = diameter;
            this.firstParameter = firstParameter;
            this.thirdParameter = thirdParameter;
            this.secondParameter = secondParameter;
        }

        private readonly IMaterialDiagramConcrete concreteDiagram;
        private readonly IMaterialDiagramReinfSteel diagram;
        private readonly double diameter;
        private readonly double firstParameter;
        private readonly double secondParameter;
        private readonly double thirdParameter;

        internal class ReinfSectionKeyComparer : IEqualityComparer<SectionKeyBuilder>
        {
            public bool Equals(SectionKeyBuilder x, SectionKeyBuilder y)
            {
                // Two nulls are equal. A single null reaches the combined check below and yields
                // false.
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

                // This is reference identity, so a copied diagram with the same content gives an
                // unequal key.
                if (ReferenceEquals(x.concreteDiagram, y.concreteDiagram) &&
                    ReferenceEquals(x.diagram, y.diagram))
                {
                    // Diameter, the first parameter and the second parameter use 1e-05.
                    if (
                        InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.diameter, y.diameter,
                            1e-05) &&
                    InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.firstParameter, y.firstParameter,
                        1e-05) &&
                    InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.secondParameter,
                        y.secondParameter, 1e-05))
                    {
                        // thirdParameter alone uses 0.000001, ten times stricter than the other
                        // numbers.
                        return InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(x.thirdParameter,
                            y.thirdParameter, 0.000001);
                    }

                }

                return false;

            }

            public int GetHashCode(SectionKeyBuilder obj)
            {
                // The numeric fields stay out of the hash because Equals only matches them within
                // a tolerance. For example, helper results 2 and 1 give 2 | (1 << 16) = 65538.
                return InstanceHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(obj.concreteDiagram as IModelItem) |
                    InstanceHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(obj.diagram as IModelItem) << 16;
            }
        }
    }
}
