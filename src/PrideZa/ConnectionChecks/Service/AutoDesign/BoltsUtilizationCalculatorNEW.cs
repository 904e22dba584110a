/*
 * Computes the highest shear-related utilization of a bolt group as force over resistance, with
 * the resistances fixed at construction and the internal forces supplied on each call. This lets
 * one instance with a single resistance source evaluate many sets of forces. On each call, bearing
 * utilizations are built per bolt and per plate, shear utilizations per bolt and per shear force,
 * and MaximalUtilizationInShear returns the larger of the two maxima. The per-bolt dictionaries
 * are built fresh for each call and not kept.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents the calculator that calculate utilization of bolts.
    /// </summary>
    internal class BoltsUtilizationCalculatorNEW
    {
        private readonly IBoltsResistances boltsResistancesCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltsUtilizationCalculatorNEW"/> class.
        /// </summary>
        public BoltsUtilizationCalculatorNEW(IBoltsResistances boltsResistancesCalculator)
        {
            this.boltsResistancesCalculator = boltsResistancesCalculator;
        }

        /// <summary>
        /// Gets the maximal utilization in shear.
        /// </summary>
        public double MaximalUtilizationInShear(IBoltsInternalForces boltsInternalForces)
        {
            double utilizationForBearingResistance = this.GetMaximalUtilizationForBearingResistance(boltsInternalForces);
            double utilizationForShearResistancee = this.GetMaximalUtilizationForShearResistance(boltsInternalForces);
            // Example: bearing forces 5 and 9 against plate resistances 25 and 30 give 0.2 and
            // 0.3, and shear forces 10 and 18 against a resistance of 40 give 0.25 and 0.45, so
            // 0.45 is returned.
            return Math.Max(
                utilizationForBearingResistance,
                utilizationForShearResistancee);
        }

        private double GetMaximalUtilizationForShearResistance(IBoltsInternalForces boltsInternalForces)
        {
            var utilizationsByThreadsForAllBoltsInBoltGroup = this.GetUtilizationsForShearResistance(boltsInternalForces);
            // Max throws InvalidOperationException when the forces contain no bolts or the bolts
            // carry no shear forces, since the flattened sequence is then empty.
            return utilizationsByThreadsForAllBoltsInBoltGroup.SelectMany(x => x.Value).Max();
        }

        private double GetMaximalUtilizationForBearingResistance(IBoltsInternalForces boltsInternalForces)
        {
            var utilizationsByPlatesForAllBoltsInBoltGroup = this.GetUtilizationsForBearingResistance(boltsInternalForces);
            return utilizationsByPlatesForAllBoltsInBoltGroup.SelectMany(x => x.Value).Max();
        }

        private IDictionary<int, IList<double>> GetUtilizationsForBearingResistance(IBoltsInternalForces boltsInternalForces)
        {
            IDictionary<int, IList<double>> utilizationsByPlatesForAllBoltsInBoltGroup = new Dictionary<int, IList<double>>();

            foreach (var boltBearingForces in boltsInternalForces.BoltBearingForcesByBoltID)
            {
                var utilizationsByPlatesForOneBoltInBoltGroup = new List<double>();

                for (int plateIndex = 0; plateIndex < boltBearingForces.Value.Count; plateIndex++)
                {
                    var bearingForce = boltBearingForces.Value[plateIndex];
                    // The i-th bearing force is paired by position with the i-th entry in the
                    // enumeration order of the plate-keyed resistances, not looked up by plate ID.
                    // Both must therefore list plates in the same order, and the resistances must
                    // have at least as many entries as the bolt has forces.
                    var bearingResistance = this.boltsResistancesCalculator.BoltBearingResistancesByPlateID.ElementAt(plateIndex).Value;

                    utilizationsByPlatesForOneBoltInBoltGroup.Add(bearingForce / bearingResistance);
                }

                utilizationsByPlatesForAllBoltsInBoltGroup.Add(boltBearingForces.Key, utilizationsByPlatesForOneBoltInBoltGroup);
            }

            return utilizationsByPlatesForAllBoltsInBoltGroup;
        }

        private IDictionary<int, IList<double>> GetUtilizationsForShearResistance(IBoltsInternalForces boltsInternalForces)
        {
            IDictionary<int, IList<double>> utilizationsByThreadsForAllBoltsInBoltGroup = new Dictionary<int, IList<double>>();

            foreach (var boltShearForces in boltsInternalForces.BoltShearForcesByBoltID)
            {
                var utilizationsByThreadsForOneBoltInBoltGroup = new List<double>();
                foreach (var shearForce in boltShearForces.Value)
                {
                    // One shear resistance applies to every shear force of every bolt.
                    var shearResistance = this.boltsResistancesCalculator.BoltShearResistance;

                    utilizationsByThreadsForOneBoltInBoltGroup.Add(shearForce / shearResistance);
                }

                utilizationsByThreadsForAllBoltsInBoltGroup.Add(boltShearForces.Key, utilizationsByThreadsForOneBoltInBoltGroup);
            }

            return utilizationsByThreadsForAllBoltsInBoltGroup;
        }
    }
}
