/*
 * Builds bond property records for the structural analysis model from a design case's steel and
 * concrete material diagrams, and reuses them when they already exist. Both builders first pick
 * the matching diagrams and check a cache. Only on a miss do they call EvaluateSectionState for
 * the capacities and fill a new record. The new record is then added to analysisModel, registered
 * in beamPropertyIds under a fresh id, and that id is cached. The computeStiffness flag chooses
 * between derived stiffness values and values scaled by 1000.
 */
using CI;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    // dispatch of structural analysis
    public partial class StructuralAnalysisDispatchDRD
    {
        void EvaluateSectionState(
            IMaterialDiagramReinfSteel steel,
            IMaterialDiagramConcrete concrete,
            ReinforcementAnalysisState state, double slip,
            out double concreteCapacity, 
            out double steelCapacity, 
            out double capcityINAS,           
            out bool steelExpChanged)
        {
            concreteCapacity = concrete.GetCapacity(modelSetup.SteelDiagram, state.MinDepth);
            capcityINAS = steel.GetCapacity(modelSetup.SectionHeight, state.MinDepth, slip, concrete);
            steelCapacity = modelSetup.CalcStrain;
            // When the configured strain is 1.0 within 1e-10, it is divided by the concrete
            // capacity; for example, 1.0 with a concrete capacity of 4.0 gives 0.25. Any other
            // strain is returned unchanged.
            if (steelCapacity.IsEqual(1.0, 1e-10))
            {
                steelCapacity = steelCapacity / concreteCapacity;
            }
            // True only when the steel diagram is additional and the setup enables the steel
            // limit.
            steelExpChanged = steel.IsAdditional && modelSetup.UseSteelLimit;
        }

        /// <summary>
        /// Returns the id of the bond record for the part's material and the given reduction, and
        /// creates the record on the first request.
        /// </summary>
        int ComputeBondResistance(
            IDRCalcCase designCase,
            MemberPart2D part,
            ElementContainer container,
            ReinforcementAnalysisState state,
            double reduction)
        {
            var materialFilter = new MaterialDiagramFilter2 { Member = part, Material = container.Material };
            // FirstOrDefault takes the first diagram the filter accepts, so when several match,
            // their order in designCase.Materials decides which one is used.
            var steelCurveDRD = designCase.Materials.OfType<IMaterialDiagramReinfSteel>()
                .FirstOrDefault(materialFilter.IsSteelOfMaterial);
            var concreteCurveDRD = designCase.Materials.OfType<IMaterialDiagramConcrete>()
                    .FirstOrDefault(materialFilter.IsConcreteOfMaterial);
            var bondKey = new BondKey(steelCurveDRD, concreteCurveDRD, reduction);

            AnalysisModel.ConcreteReinforcementBond reinforcement;
            // A key already stored in this state returns the stored record's id, so the model gets
            // no duplicate record.
            if (state.BondsByKey.TryGetValue(bondKey, out reinforcement))
            {
                return reinforcement.Id;
            }
            EvaluateSectionState(
                steelCurveDRD,
                concreteCurveDRD,
                state,
                reduction,
                out var concreteCapacity,
                out var steelCapacity,
                out var capcityINAS,
                out var steelExpChanged);

            reinforcement = AnalysisModel.ConcreteReinforcementBond.Empty();
            reinforcement.Area = state.MinDepth * Math.PI * state.Scale;
            if (computeStiffness)
            {
                reinforcement.Y = reduction;
                reinforcement.X = concreteCapacity;
                reinforcement.UseRawER0Logarithmic = steelExpChanged;
                reinforcement.Z = capcityINAS;
                var steelStrain = reinforcement.Z / modelSetup.SectionHeight;
                reinforcement.AreaCommonEccentricity = steelCapacity;
                // Y starts as the reduction, is lowered by the steel term, is divided by one minus
                // AreaCommonEccentricity, and is floored at 0.1. For example, reduction 2, X 3,
                // AreaCommonEccentricity 0.5 and steelStrain 0.2 give (2 − 0.3) / 0.5 = 3.4.
                reinforcement.Y = Math.Max(0.1, (reinforcement.Y - reinforcement.X * reinforcement.AreaCommonEccentricity * steelStrain) / (1.0 - reinforcement.AreaCommonEccentricity));
            }
            else
            {
                // Without stiffness computation, Y and X are scaled by 1000 and
                // AreaCommonEccentricity is fixed at 1.0.
                reinforcement.Y = reduction * 1000.0;
                reinforcement.X = concreteCapacity * 1000.0;
                reinforcement.AreaCommonEccentricity = 1.0;
                reinforcement.UseRawER0Logarithmic = false;
                reinforcement.Z = capcityINAS;
            }
            // The id is taken before the record is added and registered, so the model, the id
            // registry and the cache all refer to the same id.
            reinforcement.Id = beamPropertyIds.NextId();
            analysisModel.Reinforcement.Add(reinforcement);
            beamPropertyIds.AddOrFindRecord(reinforcement, reinforcement.Id);
            state.BondsByKey.Add(bondKey, reinforcement);
            return reinforcement.Id;
        }

        /// <summary>
        /// Returns the id of a bush record for a group of bars, cached by materials, depths,
        /// area-weighted eccentricity and total perimeter.
        /// </summary>
        int ComputeNetBondResistance(
            IDRCalcCase designCase,
            MemberPart2D part,
            ElementContainer container,
            ReinforcementAnalysisState state,
            IList<Tuple<ReinforcementStressInfo, double>> barWithEccAndArea,
            AnalysisModel.INetReinforcement net)
        {
            var materialSelector = new MaterialDiagramSelector { Member = part, Material = container.Material };
            var steelCurveDRD = designCase.Materials.OfType<IMaterialDiagramReinfSteel>()
                .FirstOrDefault(materialSelector.IsSteelOfSelection);
            var concreteCurveDRD = designCase.Materials.OfType<IMaterialDiagramConcrete>()
                .FirstOrDefault(materialSelector.IsConcreteOfSelection);

            // merge
            double areaDrd = 0.0;
            double avrEccDRD = 0.0;
            // Computes the area-weighted mean eccentricity; for example, offsets 10 and 20 with
            // areas 1 and 3 give (10 + 60) / 4 = 17.5.
            foreach (var eccAreas in barWithEccAndArea)
            {
                avrEccDRD += eccAreas.Item1.Offset * eccAreas.Item2;
                areaDrd += eccAreas.Item2;
            }
            avrEccDRD = avrEccDRD / areaDrd;
            var perimeterDRD = state.MinDepth * Math.PI * (1.0 / state.MaxDepth) * state.Scale;
            // The net receives the perimeter per unit area before that value is multiplied by the
            // summed area for the key and the capacities.
            net.Perimeter = perimeterDRD;
            perimeterDRD *= areaDrd;
            var sectionKey = new SectionKeyBuilder(concreteCurveDRD, steelCurveDRD, state.MinDepth, state.MaxDepth, avrEccDRD, perimeterDRD);
            int bushIndex = 0;
            // Unlike ComputeBondResistance, this lookup uses the shared bondCache field, so
            // matching bar groups reuse one record across states.
            if (bondCache.TryGetValue(sectionKey, out bushIndex))
            {
                return bushIndex;
            }
            // new capacity
            EvaluateSectionState(
                steelCurveDRD,
                concreteCurveDRD,
                state,
                avrEccDRD,
                out var concreteCapacity,
                out var steelCapacity,
                out var capacityPure,
                out var steelStrainChanged);
            // The averaged eccentricity is passed as the slip above and also scales the total
            // capacity here.
            var capacityTotal = avrEccDRD * perimeterDRD;

            var circumferentLengthDRD = concreteCapacity * state.MinDepth * perimeterDRD * Math.PI / state.MaxDepth;
            var capacityPureDRD = steelCapacity * circumferentLengthDRD;
            var steelCapacityDRD = capacityPure / modelSetup.SectionHeight;
            var reinforcement = AnalysisModel.PBush20.Empty();
            reinforcement.BiaxialBending = false;
            if (computeStiffness)
            {
                reinforcement.Y = circumferentLengthDRD;
                // X removes the pure part multiplied by steelCapacityDRD from the total and
                // divides the remainder by one minus steelCapacity.
                reinforcement.X = (capacityTotal - capacityPureDRD * steelCapacityDRD) / (1.0 - steelCapacity);
                reinforcement.Area = capacityPureDRD;
                reinforcement.UseRawER0Logarithmic = steelStrainChanged;
                reinforcement.Z = capacityPure;
            }
            else
            {
                reinforcement.UseRawER0Logarithmic = false;
                // The non-stiffness path scales Y, X and Area by 1000 and ignores the steel-limit
                // flag.
                reinforcement.Y = circumferentLengthDRD * 1000.0;
                reinforcement.X = capacityTotal * 1000.0;
                reinforcement.Area = circumferentLengthDRD * 1000.0;
                reinforcement.Z = capacityPure;
            }

            // Both paths set these same fixed values: a tiny dimension, capacities left as NaN,
            // unbounded radial slip and zero maximal spacing.
            reinforcement.RDimension = 0.00001;
            reinforcement.CapacityCompression = Double.NaN;
            reinforcement.CapacityForce = Double.NaN;
            reinforcement.CapacityForceC = Double.NaN;
            reinforcement.CapacityForceT = Double.NaN;
            reinforcement.SlipRadial = Double.PositiveInfinity;
            reinforcement.SpacingMaximal = 0.0;
            reinforcement.Id = beamPropertyIds.NextId();
            analysisModel.PBushes.Add(reinforcement);
            beamPropertyIds.AddOrFindRecord(reinforcement, reinforcement.Id);
            // The section key is mapped to the id just added to PBushes, so later matching groups
            // return at the cache check above.
            bondCache.Add(sectionKey, reinforcement.Id);
            return reinforcement.Id;
        }
    }
}
