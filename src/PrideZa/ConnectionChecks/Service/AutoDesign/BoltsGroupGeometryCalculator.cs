/*
 * Builds the in-plane positions of a bolt group and derives the group's centroid and each bolt's
 * offset from it. Positions come from one of two sources: a fastener grid expressed in a given
 * local system, or a repeated per-plate layout. Either way they are computed once in the
 * constructor and kept by bolt ID. The three public properties recompute on every read. Distances
 * come from the offset vectors, which read CenterOfGravity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal class BoltsGroupGeometryCalculator : IBoltsGroupGeometry
    {
        public BoltsGroupGeometryCalculator(IFastenerGrid fastenerGrid, IMatrix44 determiningLCS)
        {
            this.FastenersPositionsByBoltID = GetFastenerPositionsFromFastenerGrid(fastenerGrid, determiningLCS);
        }

        public BoltsGroupGeometryCalculator(IBoltsPlacementsGroup boltsPlacementsGroup)
        {
            this.FastenersPositionsByBoltID = GetFastenersPositionsFromBoltsPlacementsGroup(boltsPlacementsGroup);

        }

        public IPoint3D CenterOfGravity
        {
            get
            {
                return this.CalculateCenterOfGravity();
            }
        }

        public Dictionary<int, double> DistancesFromCOGByBoltID
        {
            get
            {
                return this.CalculateDistancesFromCoG();
            }
        }

        public Dictionary<int, Vector3D> DistancesVectorsByBoltID
        {
            get
            {
                return this.CalculateDistancesVectorsFromCoG();
            }
        }

        #region Private Properties

        private Dictionary<int, IPoint3D> FastenersPositionsByBoltID { get; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each fastener's grid position, lying in the grid plane at z 0, is taken to global
        /// coordinates through the grid's own LCS and then into determining LCS. It is keyed by
        /// UniqueId, so a repeated id makes Add throw.
        /// </summary>
        private static Dictionary<int, IPoint3D> GetFastenerPositionsFromFastenerGrid(IFastenerGrid fastenerGrid, IMatrix44 determiningLCS)
        {
            var positions = new Dictionary<int, IPoint3D>();

            foreach (var fastener in fastenerGrid.Fasteners)
            {
                //we assume that the matrix of the FastenerGrid is equal to determining LCS with point 0 in fastener grid 0 position
                //however fastener grid coordinates are different from determining LCS
                Point3D p = new Point3D(fastener.PositionInGrid.X, fastener.PositionInGrid.Y, 0); 
                var global = fastenerGrid.LCS.TransformToGCS(p);
                var transf = determiningLCS.TransformToLCS(global);
                positions.Add(fastener.UniqueId, transf);
            }
            return positions;
        }

        /// <summary>
        /// IDs run from 1 in nested order: plate rows, then plate columns, then bolt rows, then
        /// bolt columns. For example, take one plate row of two plates, each with 2×2 bolts,
        /// spacing 50, plate length 120 and column gap 30. The second plate starts at X 150, so its
        /// bolts 5 to 8 sit at X 150 and 200, Y 0 and 50.
        /// </summary>
        private static Dictionary<int, IPoint3D> GetFastenersPositionsFromBoltsPlacementsGroup(IBoltsPlacementsGroup boltsPlacementsGroup)
        {
            var positions = new Dictionary<int, IPoint3D>();
            var boltsPlacement = boltsPlacementsGroup.BoltsPlacement;
            var fastenerId = 1;

            for (int plate_row = 1; plate_row <= boltsPlacementsGroup.Rows; plate_row++)
            {
                // Each plate row is shifted by one plate height plus the row gap, so plates never
                // overlap when the gap is zero or more.
                var boltPlate_baseY = (plate_row - 1) * (boltsPlacement.PlateHeight + boltsPlacementsGroup.GapBetweenRows);

                for (int plate_colun = 1; plate_colun <= boltsPlacementsGroup.Columns; plate_colun++)
                {
                    var boltPlate_baseX = (plate_colun - 1) * (boltsPlacement.PlateLength + boltsPlacementsGroup.GapBetweenColumns);

                    for (int bolt_row = 1; bolt_row <= boltsPlacement.Rows; bolt_row++)
                    {
                        for (int bolt_column = 1; bolt_column <= boltsPlacement.Columns; bolt_column++)
                        {
                            // The same Spacing is used along both axes, measured from the plate's
                            // first bolt rather than from the plate edge.
                            var colunX = (bolt_column - 1) * boltsPlacement.Spacing;
                            var rowY = (bolt_row - 1) * boltsPlacement.Spacing;

                            var boltX = colunX + boltPlate_baseX;
                            var boltY = rowY + boltPlate_baseY;

                            var position = new Point3D(boltX, boltY, 0);
                            positions.Add(fastenerId, position);
                            fastenerId++;
                        }
                    }
                }
            }
            return positions;
        }

        /// <summary>
        /// Plain unweighted mean of the coordinates, e.g. bolts at (0,0) and (100,0) give (50,0,0).
        /// </summary>
        private IPoint3D CalculateCenterOfGravity()
        {
            return new Point3D(FastenersPositionsByBoltID.Sum(fp => fp.Value.X) / FastenersPositionsByBoltID.Count,
                               FastenersPositionsByBoltID.Sum(fp => fp.Value.Y) / FastenersPositionsByBoltID.Count,
                               FastenersPositionsByBoltID.Sum(fp => fp.Value.Z) / FastenersPositionsByBoltID.Count);
        }

        private Dictionary<int, double> CalculateDistancesFromCoG()
        {
            // Each bolt's distance is the length of its offset vector from the centroid.
            return DistancesVectorsByBoltID.ToDictionary(x => x.Key, x => x.Value.Magnitude);
        }

        private Dictionary<int, Vector3D> CalculateDistancesVectorsFromCoG()
        {
            // CenterOfGravity is read inside the lambda, so the centroid is averaged again for
            // every bolt.
            return FastenersPositionsByBoltID.ToDictionary(x => x.Key, x => AnalyticGeometryCalculator.GetVectorFromPoints(CenterOfGravity, x.Value));
        }

        #endregion
    }
}
