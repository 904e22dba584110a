/*
 * Returns an integer index for a concrete–reinforcement bond, creating a ConcreteReinforcementBond
 * only when elementIndices holds nothing for the current key. The material is chosen first,
 * possibly from materialReplacements for walls. That material selects the steel and concrete
 * diagrams, which form BarCacheKey together with diameter and two reinforcement values. On a miss,
 * a bond is built whose settings depend on computeStiffness, registered through analysisModel and
 * beamPropertyIds, and its index is stored in elementIndices. Later calls with a key the lookup
 * finds return that stored index.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private int GetReinforcementBondId(IDRCalcCase calcCase, MemberPart2D memberPart, double diameter, IReinforcement2D reinforcement)
        {
            // The matcher pairs memberPart with the reinforcement's material, and the diagram
            // searches below test against both.
            MaterialDiagramMatcher matcher = new MaterialDiagramMatcher();
            matcher.Member = memberPart;
            matcher.Material = InstanceHolder61.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement);
            if (matcher.Member is Wall2D wall)
            {
                if (InstanceHolder485.c4b4a9b57e2cf43911d0d352e2916ab93(wall))
                {
                    // Only for walls that pass the check at the line above, materialReplacements
                    // may overwrite matcher.Material through the ref argument; when that call
                    // returns false, the material is reset to the reinforcement's own.
                    if (!SingletonHolder096.c4b4a9b57e2cf43911d0d352e2916ab93(materialReplacements, InstanceHolder61.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), ref matcher.Material))
                    {
                        matcher.Material = InstanceHolder61.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement);
                    }
                }
            }

            // FirstOrDefault gives null when no diagram of the calc case matches, and that null
            // goes into the key and the bond calls below.
            IMaterialDiagramReinfSteel mdReinfSteel = Enumerable.OfType<IMaterialDiagramReinfSteel>(InstanceHolder1259.c4b4a9b57e2cf43911d0d352e2916ab93(calcCase))
                .FirstOrDefault(matcher.IsSteelOfMatch);
            IMaterialDiagramConcrete mdConcrete = Enumerable.OfType<IMaterialDiagramConcrete>(InstanceHolder1259.c4b4a9b57e2cf43911d0d352e2916ab93(calcCase))
                .FirstOrDefault(matcher.IsConcreteOfMatch);

            // The key joins both diagrams with diameter and two reinforcement values, so bars
            // differing in any of them get separate bonds.
            BarCacheKey cacheKey = new BarCacheKey(
                mdConcrete,
                mdReinfSteel,
                InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement),
                diameter,
                SingletonHolder0072.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement));

            int existingIndex = 0;
            // On a hit, existingIndex holds the stored index and no new bond or registration
            // happens.
            if (InstanceHolder0565.c4b4a9b57e2cf43911d0d352e2916ab93(elementIndices, cacheKey, ref existingIndex))
            {
                return existingIndex;
            }

            ConcreteReinforcementBond bond = InstanceHolder05011.c949c1f9717b25ab294829b24496140f0();
            // The value set here is the product of the two reinforcement values that also feed the
            // key, times π.
            InstanceHolder823.c4b4a9b57e2cf43911d0d352e2916ab93(bond, InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement) * Math.PI * SingletonHolder0072.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement));

            if (computeStiffness)
            {
                SingletonHolder0892.c4b4a9b57e2cf43911d0d352e2916ab93(bond, InstanceHolder12215.c4b4a9b57e2cf43911d0d352e2916ab93(mdConcrete, InstanceHolder61.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), diameter, mdReinfSteel) * SingletonHolder1105.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup));
                SingletonHolder1445.c4b4a9b57e2cf43911d0d352e2916ab93(bond, SingletonHolder1245.c4b4a9b57e2cf43911d0d352e2916ab93(mdConcrete, SingletonHolder1122.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup), InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement)));
                SingletonHolder0977.c4b4a9b57e2cf43911d0d352e2916ab93(bond, InstanceHolder0226.c4b4a9b57e2cf43911d0d352e2916ab93(mdReinfSteel) && NarrowBeacon.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup));
                InstanceHolder13212.c4b4a9b57e2cf43911d0d352e2916ab93(bond, OpenTag.c4b4a9b57e2cf43911d0d352e2916ab93(mdReinfSteel, SectionHeightProvider.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup), InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), InstanceHolder0138.c4b4a9b57e2cf43911d0d352e2916ab93(bond), mdConcrete));

                // spacingRatio divides a bond value by the same modelSetup value that is passed to
                // OpenTag at the line above.
                double spacingRatio = InstanceHolder11413.c4b4a9b57e2cf43911d0d352e2916ab93(bond) / SectionHeightProvider.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup);
                double spacing = SlotHolder117.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup);
                // The check takes spacing with 1 and 1e-10; when it passes, spacing is stored
                // unchanged, otherwise it is divided by a bond value first.
                if (SingletonHolder136.c949c1f9717b25ab294829b24496140f0(spacing, 1d, 1e-10))
                {
                    Sentinel742.c4b4a9b57e2cf43911d0d352e2916ab93(bond, spacing);
                }
                else
                {
                    Sentinel742.c4b4a9b57e2cf43911d0d352e2916ab93(bond, spacing / Sentinel1082.c4b4a9b57e2cf43911d0d352e2916ab93(bond));
                }
                // This second call to SingletonHolder0892 replaces the value from the first call
                // at the top of this branch. The argument is (a − b·c·spacingRatio)/(1 − c), with
                // a from InstanceHolder0138, b from Sentinel1082 and c from Sentinel1362, given
                // together with 0.1. For example, a=5, b=2, c=0.5 and spacingRatio=2 give
                // (5−2)/0.5 = 6.
                SingletonHolder0892.c4b4a9b57e2cf43911d0d352e2916ab93(bond, SingletonHolder0457.c949c1f9717b25ab294829b24496140f0(0.1, (InstanceHolder0138.c4b4a9b57e2cf43911d0d352e2916ab93(bond) - Sentinel1082.c4b4a9b57e2cf43911d0d352e2916ab93(bond) * Sentinel1362.c4b4a9b57e2cf43911d0d352e2916ab93(bond) * spacingRatio) / (1d - Sentinel1362.c4b4a9b57e2cf43911d0d352e2916ab93(bond))));
            }
            else
            {
                // Without computeStiffness, both results are multiplied by 1000, Sentinel742 gets
                // a fixed 1 and the SingletonHolder0977 flag is false.
                SingletonHolder0892.c4b4a9b57e2cf43911d0d352e2916ab93(bond, InstanceHolder12215.c4b4a9b57e2cf43911d0d352e2916ab93(mdConcrete, InstanceHolder61.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), diameter, mdReinfSteel) * 1000d * SingletonHolder1105.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup));
                SingletonHolder1445.c4b4a9b57e2cf43911d0d352e2916ab93(bond, SingletonHolder1245.c4b4a9b57e2cf43911d0d352e2916ab93(mdConcrete, SingletonHolder1122.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup), InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement)) * 1000d);

                Sentinel742.c4b4a9b57e2cf43911d0d352e2916ab93(bond, 1d);
                SingletonHolder0977.c4b4a9b57e2cf43911d0d352e2916ab93(bond, false);
                InstanceHolder13212.c4b4a9b57e2cf43911d0d352e2916ab93(bond, OpenTag.c4b4a9b57e2cf43911d0d352e2916ab93(mdReinfSteel, SectionHeightProvider.c4b4a9b57e2cf43911d0d352e2916ab93(modelSetup), InstanceHolder0139.c4b4a9b57e2cf43911d0d352e2916ab93(reinforcement), InstanceHolder0138.c4b4a9b57e2cf43911d0d352e2916ab93(bond), mdConcrete));
            }
            // The bond takes its id from beamPropertyIds before being handed to analysisModel and
            // registered.
            SingletonHolder1307.c4b4a9b57e2cf43911d0d352e2916ab93(bond, beamPropertyIds.cf9e5d4c72a69243a75229c202623565e());
            SelfHolder046.c4b4a9b57e2cf43911d0d352e2916ab93(Holder126.c4b4a9b57e2cf43911d0d352e2916ab93(analysisModel), bond);
            bool added = beamPropertyIds.c02c453a5402f7d947ed9f54da909ad16(bond, ResultProvider.c4b4a9b57e2cf43911d0d352e2916ab93(bond));

            // Storing the index under cacheKey lets the next call with that key return early at
            // the lookup above.
            SingletonHolder051.c4b4a9b57e2cf43911d0d352e2916ab93(elementIndices, cacheKey, ResultProvider.c4b4a9b57e2cf43911d0d352e2916ab93(bond));

            return ResultProvider.c4b4a9b57e2cf43911d0d352e2916ab93(bond);
        }
    }
}
