/*
 * Computes the highest shear-related utilization of a bolt group as force divided by resistance.
 * Forces come from the injected internal-forces source and resistances from the injected
 * resistances source. Bearing utilizations are formed per bolt and per plate, shear utilizations
 * per bolt and per shear force, and the largest value over both sets is the result. Nothing is
 * cached: each read of MaximalUtilizationInShear rebuilds both per-bolt dictionaries from the
 * sources' current values.
 */
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the calculator that calculate utilization of bolts.
    /// </summary>
    internal class BoltsUtilizationCalculator : IBoltsUtilization
    {
        private readonly IBoltsResistances boltsResistancesCalculator;
        private readonly IBoltsInternalForces boltsForcesCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltsUtilizationCalculator"/> class.
        /// </summary>
        public BoltsUtilizationCalculator(IBoltsResistances boltsResistancesCalculator, IBoltsInternalForces boltsForcesCalculator)
        {
            this.boltsResistancesCalculator = boltsResistancesCalculator;
            this.boltsForcesCalculator = boltsForcesCalculator;
        }

        /// <summary>
        /// Gets the maximal utilization in shear.
        /// </summary>
        public double MaximalUtilizationInShear
        {
            get
            {
                // Example: a bolt with bearing forces 12 and 8 against plate resistances 40 and 20
                // gives 0.3 and 0.4, and a shear force of 15 against a resistance of 50 gives 0.3,
                // so the result is 0.4.
                return Math.Max(
                    this.MaximalUtilizationForBearingResistance,
                    this.MaximalUtilizationForShearResistance);
            }
        }

        private double MaximalUtilizationForBearingResistance
        {
            get
            {
                var utilizationsByPlatesForAllBoltsInBoltGroup = this.GetUtilizationsForBearingResistance();
                // Flattens every bolt's per-plate values before taking the maximum; if there are
                // no bolts or no forces, the sequence is empty and Max throws
                // InvalidOperationException.
                return utilizationsByPlatesForAllBoltsInBoltGroup.SelectMany(x => x.Value).Max();
            }
        }

        private double MaximalUtilizationForShearResistance
        {
            get
            {
                var utilizationsByPlatesForAllBoltsInBoltGroup = this.GetUtilizationsForShearResistance();
                return utilizationsByPlatesForAllBoltsInBoltGroup.SelectMany(x => x.Value).Max();
            }
        }

        private IDictionary<int, IList<double>> GetUtilizationsForBearingResistance()
        {
            IDictionary<int, IList<double>> utilizationsByPlatesForAllBoltsInBoltGroup = new Dictionary<int, IList<double>>();

            foreach (var boltBearingForces in this.boltsForcesCalculator.BoltBearingForcesByBoltID)
            {
                var utilizationsByPlatesForOneBoltInBoltGroup = new List<double>();

                for (int plateIndex = 0; plateIndex < boltBearingForces.Value.Count; plateIndex++)
                {
                    var bearingForce = boltBearingForces.Value[plateIndex];
                    // Pairs the force at a given index with the resistance at the same position in
                    // the enumeration of the plate-keyed resistances. Both collections must
                    // therefore list plates in the same order, and the resistances must hold at
                    // least as many entries as the bolt has forces.
                    var bearingResistance = this.boltsResistancesCalculator.BoltBearingResistancesByPlateID.ElementAt(plateIndex).Value;

                    utilizationsByPlatesForOneBoltInBoltGroup.Add(bearingForce / bearingResistance);
                }

                utilizationsByPlatesForAllBoltsInBoltGroup.Add(boltBearingForces.Key, utilizationsByPlatesForOneBoltInBoltGroup);
            }

            return utilizationsByPlatesForAllBoltsInBoltGroup;
        }

        private IDictionary<int, IList<double>> GetUtilizationsForShearResistance()
        {
            IDictionary<int, IList<double>> utilizationsByThreadsForAllBoltsInBoltGroup = new Dictionary<int, IList<double>>();

            foreach (var boltShearForces in this.boltsForcesCalculator.BoltShearForcesByBoltID)
            {
                var utilizationsByThreadsForOneBoltInBoltGroup = new List<double>();

                foreach (var shearForce in boltShearForces.Value)
                {
                    // Every shear force of every bolt is divided by the same single shear
                    // resistance.
                    var shearResistance = this.boltsResistancesCalculator.BoltShearResistance;

                    utilizationsByThreadsForOneBoltInBoltGroup.Add(shearForce / shearResistance);
                }

                utilizationsByThreadsForAllBoltsInBoltGroup.Add(boltShearForces.Key, utilizationsByThreadsForOneBoltInBoltGroup);
            }

            return utilizationsByThreadsForAllBoltsInBoltGroup;
        }
    }
}
