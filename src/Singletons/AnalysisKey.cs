/*
 * Holds a fixed set of analysis inputs (two material diagrams, a diameter, two factors, a hook
 * coefficient and two flags) in readonly fields. It also supplies a nested IEqualityComparer so
 * hashed collections can match keys. Equality first requires the very same diagram objects. It
 * then compares values that static helpers derive from the whole key, some exactly and some within
 * a tolerance. The hash uses only the two diagrams.
 */
using CI.DataModel;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    internal class AnalysisKey
    {
        /// <summary>
        /// Parameter order differs from field order: secondFactor comes after compressionAction, so
        /// positional callers must keep that sequence.
        /// </summary>
        public AnalysisKey(IMaterialDiagramConcrete concreteDiagram, IMaterialDiagram diagram, double diameter, double firstFactor, double hookCoeff, bool compressionAction, double secondFactor, bool stopAtLimit)
        {
            this.concreteDiagram = concreteDiagram;
            this.diagram = diagram;
            diameterValue = diameter;
            this.secondFactor = secondFactor;
            this.firstFactor = firstFactor;
            hookCoeffValue = hookCoeff;
            stopAtLimitValue = stopAtLimit;
            compressionActionValue = compressionAction;
        }

        public double HookCoeff => hookCoeffValue;

        public bool CompressionAction => compressionActionValue;

        public bool StopAtLimit => stopAtLimitValue;

        public double Diameter => diameterValue;

        private readonly IMaterialDiagramConcrete concreteDiagram;
        private readonly IMaterialDiagram diagram;
        private readonly double firstFactor;
        private readonly double secondFactor;
        private readonly double hookCoeffValue;
        private readonly bool compressionActionValue;
        private readonly bool stopAtLimitValue;
        private readonly double diameterValue;

        internal class HookedBarKeyComparer : IEqualityComparer<AnalysisKey>
        {
            public bool Equals(AnalysisKey b1, AnalysisKey b2)
            {
                if (b2 == null && b1 == null)
                    return true;

                if (b1 == null || b2 == null)
                    return false;

                // Diagrams are compared by reference, not by content, so two separately built but
                // identical diagrams never make keys equal.
                if (ReferenceEquals(b1.concreteDiagram, b2.concreteDiagram) &&
                    ReferenceEquals(b1.diagram, b2.diagram))

                {
                    // The checks nest so that the first mismatch skips the rest and falls through
                    // to the final false. These helpers receive the whole key rather than a single
                    // field.
                    if (SharedHolder015.c4b4a9b57e2cf43911d0d352e2916ab93(b1) ==
                        SharedHolder015.c4b4a9b57e2cf43911d0d352e2916ab93(b2))
                    {
                        if (Sentinel124.c4b4a9b57e2cf43911d0d352e2916ab93(b1) ==
                        Sentinel124.c4b4a9b57e2cf43911d0d352e2916ab93(b2))
                        {
                            if (InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(
                             SingletonHolder0406.c4b4a9b57e2cf43911d0d352e2916ab93(b1),
                             SingletonHolder0406.c4b4a9b57e2cf43911d0d352e2916ab93(b2),
                             1e-05) &&
                         InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(b1.firstFactor,
                             b2.firstFactor,
                             1e-05))
                            {
                                // This pair is compared with 1e-3, a looser tolerance than the
                                // 1e-05 used for the other numbers here.
                                if (InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(
                                  SingletonHolder106.c4b4a9b57e2cf43911d0d352e2916ab93(b1),
                                  SingletonHolder106.c4b4a9b57e2cf43911d0d352e2916ab93(b2),
                                  1e-3))
                                {
                                    return InstanceHolder0543.c949c1f9717b25ab294829b24496140f0(b1.secondFactor,
                                b2.secondFactor,
                                1e-05);
                                }
                            }
                        }
                    }
                }

                return false;

            }

            /// <summary>
            /// Shift binds tighter than OR. If the helper gives 5 for the concrete diagram and 3
            /// for the other, the result is 5 | (3 &lt;&lt; 16) = 5 | 196608 = 196613.
            /// </summary>
            public int GetHashCode(AnalysisKey bx)
            {
                return InstanceHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(bx.concreteDiagram as IModelItem) |
                    InstanceHolder0022.c4b4a9b57e2cf43911d0d352e2916ab93(bx.diagram as IModelItem) << 16;
            }
        }

    }
}
