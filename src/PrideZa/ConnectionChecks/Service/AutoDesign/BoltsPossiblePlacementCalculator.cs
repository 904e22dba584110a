/*
 * Enumerates every rectangular bolt grid, up to a given bolt count, whose plate fits within given
 * height and length limits. For each bolt count n from 1 to the maximum, every divisor of n
 * becomes the column count and n divided by it becomes the row count. Plate height and length are
 * built from edge distances plus bolt spacings, rounded up, and then checked against the limits.
 * Spacing, edge distance and the rounding increments are read from the settings and connector
 * properties on every access, so the results follow their current values.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    using CI.ApplicationSettings.PreDesign;
    using SyneLin.Connections.Model;
    using CI;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents the calculator that calculates the possible bolts placements.
    /// </summary>
    internal class BoltsPossiblePlacementCalculator
    {
        private readonly IAutoDesignSettings autoDesignSettings;
        private readonly IConnectorProperties connectorProperties;
        private readonly double maxPlateHeight;
        private readonly double maxPlateLength;
        private readonly int maximumNumberOFBolts;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltsPossiblePlacementCalculator"/> class.
        /// </summary>
        /// <param name="autoDesignSettings">The auto design settings.</param>
        /// <param name="connectorProperties">The connector properties.</param>
        /// <param name="maxPlateHeight">The maximum plate height.</param>
        /// <param name="maxPlateLength">The maximum plate length.</param>
        /// <param name="maximumNumberOFBolts">The maximum number of bolts.</param>
        public BoltsPossiblePlacementCalculator(IAutoDesignSettings autoDesignSettings, IConnectorProperties connectorProperties, double maxPlateHeight, double maxPlateLength, int maximumNumberOFBolts)
        {
            this.autoDesignSettings = autoDesignSettings;
            this.connectorProperties = connectorProperties;
            this.maxPlateHeight = maxPlateHeight;
            this.maxPlateLength = maxPlateLength;
            this.maximumNumberOFBolts = maximumNumberOFBolts;
        }

        private double BoltDiameter => this.connectorProperties.Diameter;

        private double RoundingIncrementPlateDimensions => this.autoDesignSettings.PrecisionRoundingPlate;

        private double RoundingIncrementBoltSpacing => this.autoDesignSettings.PrecisionRoundingBoltGrid;

        /// <summary>
        /// Uses the larger of the end and edge multipliers for both plate directions, so a single
        /// distance serves every border; with a diameter of 20 and multipliers 1.2 and 1.5 this
        /// gives 30.
        /// </summary>
        private double EndEdgeDistance => Math.Max(this.autoDesignSettings.BoltsEndDistanceMultiplier, this.autoDesignSettings.BoltsEdgeDistanceMultiplier) * this.BoltDiameter;

        private double Spacing => AutoDesignHelper.GetRoundedUpBoltSpacing(this.autoDesignSettings.BoltsSpacingMultiplier * this.BoltDiameter, this.RoundingIncrementBoltSpacing);

        /// <summary>
        /// Gets all possible bolts placements.
        /// </summary>
        public IEnumerable<IBoltsPlacement> GetAllPossibleBoltsPlacements()
        {
            List<IBoltsPlacement> boltsPlacements = new List<IBoltsPlacement>();

            // The counter is the total bolt count of the grid; a maximum below 1 runs no iteration
            // and returns an empty list.
            for (int totalNumberOfRows = 1; totalNumberOfRows <= this.maximumNumberOFBolts; totalNumberOfRows++)
            {
                for (int numberOfColumns = 1; numberOfColumns <= totalNumberOfRows; numberOfColumns++)
                {
                    // Only exact factorizations are kept, so each rows-by-columns pair appears
                    // once; for 6 bolts, columns 1, 2, 3 and 6 give rows 6, 3, 2 and 1.
                    if (totalNumberOfRows % numberOfColumns == 0)
                    {
                        int numberOfRows = totalNumberOfRows / numberOfColumns;
                        // Height spans two end/edge distances plus the gaps between rows; with a
                        // distance of 30 and a spacing of 60, three rows give 60 + 120 = 180
                        // before rounding.
                        double plateHeight = (2 * this.EndEdgeDistance) + ((numberOfRows - 1) * this.Spacing);
                        plateHeight = AutoDesignHelper.GetRoundedUpPlateDimension(plateHeight, this.RoundingIncrementPlateDimensions);
                        double plateLength = (2 * this.EndEdgeDistance) + ((numberOfColumns - 1) * this.Spacing);
                        plateLength = AutoDesignHelper.GetRoundedUpPlateDimension(plateLength, this.RoundingIncrementPlateDimensions);

                        // The limits are tested against the rounded sizes, so a grid whose exact
                        // size fits can still be dropped once it is rounded up.
                        if (plateHeight.IsGreater(this.maxPlateHeight) || plateLength.IsGreater(this.maxPlateLength))
                        {
                            continue;
                        }

                        BoltsPlacement boltsPlacement = new BoltsPlacement(plateHeight, plateLength, numberOfRows, numberOfColumns, this.Spacing);
                        boltsPlacements.Add(boltsPlacement);
                    }
                }
            }

            return boltsPlacements;
        }
    }
}
