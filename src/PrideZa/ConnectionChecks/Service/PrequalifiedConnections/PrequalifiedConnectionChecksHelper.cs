/*
 * Checks the bolt layout of an end plate against an eight-bolt-per-flange detailing table and
 * returns one result object: either the first requirement that fails or a success result. The
 * check method collects the fastener grids attached to the plate through a support method that
 * scans the whole connection model. It then splits the single grid's bolts into four quadrants by
 * the signs of their grid coordinates. Counts, left-right symmetry, horizontal gage and three
 * groups of vertical distances are tested in a fixed order, and each failure returns at once
 * without running the later tests.
 */
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    internal partial class PrequalifiedConnectionChecksHelper
    {
        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("connectionchecks.service.prequalifiedconnection.checkshelper");

        #region BEEP checks

        /// <summary>
        /// Grid Y = 0 is treated as the beam's mid-depth, because the flange faces are placed at
        /// plus and minus beamDepth / 2. Each limit tuple is (lower, upper), and both bounds are
        /// inclusive. endPlate and model are dereferenced without null checks.
        /// </summary>
        public IPrequalifiedConnectionLimitCheck CreateCheckEndPlateBoltGridDetailing8ES_Tab61(IConnectedBeam beam, double beamDepth, double beamFlangeThickness, IPlate endPlate, IConnectionModel model, (double, double) requiredLimitsHorizontal, (double, double) requiredVerticalDistanceFromInnerBoltsLimits, (double, double) requiredVerticalDistanceFromEdgeBoltsLimits, string chapter)
        {
            // Distinct is needed because the support method adds a grid once for every connected
            // part that references the plate. The query is deferred, so each Count() and First()
            // below runs the distinct pass again.
            var connectorGrids = GetPlateConnectorGrids(endPlate, model).Distinct();
            IList<IConnector> boltsRight = new List<IConnector>();
            IList<IConnector> boltsLeft = new List<IConnector>();
            IList<IConnector> boltsBottomRight = new List<IConnector>();
            IList<IConnector> boltsBottomLeft = new List<IConnector>();

            // These defaults never reach the range checks, because the only path that skips the
            // single-grid branch returns early.
            double horizontalDist = 0.0;
            double minVerticalDistInner = 0.0, maxVerticalDistInner = 0.0;
            double minVerticalDistBeyondFlange = 0.0, maxVerticalDistBeyondFlange = 0.0;
            double minVerticalDistOuter = 0.0, maxVerticalDistOuter = 0.0;

            // Having no grid at all and having several grids both fall to the else branch.
            if (connectorGrids.Count() == 1)
            {
                // 16 bolts means four in each quadrant.
                if (connectorGrids.First().Fasteners.Count() != 16)
                {
                    return new BoltGridBeep8ESCount()
                    {
                        ValueObject = connectorGrids.First().Fasteners.Count(),
                        RequirementObject = 16d,
                        ItemName = endPlate.Name,
                        Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                    };
                }

                // This top group is X <= 0 and Y >= 0, sorted by ascending Y, so index 0 is the
                // bolt nearest mid-depth and index 3 is the topmost. A bolt exactly at Y = 0 lands
                // here, while the top-left group below requires Y > 0.
                boltsRight = connectorGrids.First().Fasteners.Where(x => x.PositionInGrid.Y >= 0).Where(x => x.PositionInGrid.X <= 0).OrderBy(x => x.PositionInGrid.Y).ToList();
                if (boltsRight.Count() != 4)
                {
                    return new BoltGridBeep8ESCount()
                    {
                        ValueObject = boltsRight.Count(),
                        RequirementObject = 4d,
                        ItemName = endPlate.Name,
                        Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                    };
                }
                double right4Y = boltsRight[3].PositionInGrid.Y;
                double right3Y = boltsRight[2].PositionInGrid.Y;
                double right2Y = boltsRight[1].PositionInGrid.Y;
                double right1Y = boltsRight[0].PositionInGrid.Y;
                // The count of this group is not checked. If it does not hold four bolts, the top
                // horizontal check is skipped.
                boltsLeft = connectorGrids.First().Fasteners.Where(x => x.PositionInGrid.Y > 0).Where(x => x.PositionInGrid.X > 0).OrderBy(x => x.PositionInGrid.Y).ToList();

                // Sorting negative Y ascending puts the lowest bolt, the one furthest from
                // mid-depth, at index 0 and the bolt nearest mid-depth at index 3. This mirrors
                // the top ordering, which is why the bottom formulas use swapped indices.
                boltsBottomRight = connectorGrids.First().Fasteners.Where(x => x.PositionInGrid.Y < 0).Where(x => x.PositionInGrid.X <= 0).OrderBy(x => x.PositionInGrid.Y).ToList();
                if (boltsBottomRight.Count() != 4)
                {
                    return new BoltGridBeep8ESCount()
                    {
                        ValueObject = boltsBottomRight.Count(),
                        RequirementObject = 4d,
                        ItemName = endPlate.Name,
                        Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                    };
                }
                double bottomRight4Y = boltsBottomRight[3].PositionInGrid.Y;
                double bottomRight3Y = boltsBottomRight[2].PositionInGrid.Y;
                double bottomRight2Y = boltsBottomRight[1].PositionInGrid.Y;
                double bottomRight1Y = boltsBottomRight[0].PositionInGrid.Y;
                boltsBottomLeft = connectorGrids.First().Fasteners.Where(x => x.PositionInGrid.Y < 0).Where(x => x.PositionInGrid.X > 0).OrderBy(x => x.PositionInGrid.Y).ToList();

                // Only the first bolt of each side is compared. The gage is their summed distance
                // from X = 0, so X = -70 and X = 70 give 140. The comparison is exact
                // floating-point equality.
                if (boltsRight.Count() == 4 && boltsLeft.Count() == 4)
                {
                    if (Math.Abs(boltsRight[0].PositionInGrid.X) == boltsLeft[0].PositionInGrid.X)
                    {
                        horizontalDist = Math.Round(Math.Abs(boltsRight[0].PositionInGrid.X) + boltsLeft[0].PositionInGrid.X, 6);
                        if (horizontalDist < requiredLimitsHorizontal.Item1 || horizontalDist > requiredLimitsHorizontal.Item2)
                        {
                            return new BoltGridBeepHorizontalGageRange_Table()
                            {
                                ValueObject = (horizontalDist, horizontalDist),
                                RequirementObject = (requiredLimitsHorizontal.Item1, requiredLimitsHorizontal.Item2),
                                ItemName = endPlate.Name,
                                Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                            };
                        }

                    }
                    else
                    {
                        // IsRequirementFulfilled recomputes a condition that is already false on
                        // this path, so this result always reports a failure.
                        return new BoltGridBeepXdirSymmetric()
                        {
                            IsRequirementFulfilled = Math.Abs(boltsRight[0].PositionInGrid.X) == boltsLeft[0].PositionInGrid.X,
                            ItemName = endPlate.Name,
                            Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                        };
                    }
                }

                if (boltsBottomRight.Count() == 4 && boltsBottomLeft.Count() == 4)
                {
                    if (Math.Abs(boltsBottomRight[0].PositionInGrid.X) == boltsBottomLeft[0].PositionInGrid.X)
                    {
                        // Unlike the top row, this gage is not rounded to 6 decimals before it is
                        // compared.
                        horizontalDist = Math.Abs(boltsBottomRight[0].PositionInGrid.X) + boltsBottomLeft[0].PositionInGrid.X;
                        if (horizontalDist < requiredLimitsHorizontal.Item1 || horizontalDist > requiredLimitsHorizontal.Item2)
                        {
                            return new BoltGridBeepHorizontalGageRange_Table()
                            {
                                ValueObject = (horizontalDist, horizontalDist),
                                RequirementObject = (requiredLimitsHorizontal.Item1, requiredLimitsHorizontal.Item2),
                                ItemName = endPlate.Name,
                                Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                            };
                        }
                    }
                    else
                    {
                        return new BoltGridBeepXdirSymmetric()
                        {
                            IsRequirementFulfilled = Math.Abs(boltsBottomRight[0].PositionInGrid.X) == boltsBottomLeft[0].PositionInGrid.X,
                            ItemName = endPlate.Name,
                            Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                        };
                    }
                }

                // Worked example with beamDepth 600, flange thickness 20 and top bolts at Y = 100,
                // 200, 340, 440. The gap from the inside face of the top flange to the bolt below
                // it is 300 - 20 - 200 = 80. The bolt above the outer face sits 340 - 300 = 40
                // beyond it. The pitch of the pair inside the flange is 200 - 100 = 100, and the
                // pitch of the pair outside is 440 - 340 = 100.
                var minVerticalDist = (beamDepth / 2) - beamFlangeThickness - right2Y;
                var beyondFlangeDist = right3Y - beamDepth / 2;
                var maxVerticalDist = right2Y - right1Y;
                var x2 = right4Y - right3Y;
                // The bottom side mirrors the top using absolute values. Index 2 is the inner bolt
                // nearest the flange, and index 1 is the bolt just past the flange's outer face.
                var x3 = (beamDepth / 2) - beamFlangeThickness - Math.Abs(bottomRight3Y);
                var x4 = Math.Abs(bottomRight2Y) - (beamDepth / 2);

                // z2 is the pitch of the outer bottom pair, and z3 is the pitch of the inner
                // bottom pair.
                var z2 = Math.Abs(bottomRight1Y) - Math.Abs(bottomRight2Y);
                var z3 = Math.Abs(bottomRight3Y) - Math.Abs(bottomRight4Y);

                // The top and bottom values are merged into a single min/max pair. Rounding to 6
                // decimals strips floating-point noise before the inclusive bound comparison.
                minVerticalDistInner = Math.Round(Math.Min(minVerticalDist, x3),6);
                maxVerticalDistInner = Math.Round(Math.Max(minVerticalDist, x3),6);

                minVerticalDistBeyondFlange = Math.Round(Math.Min(beyondFlangeDist, x4), 6);
                maxVerticalDistBeyondFlange = Math.Round(Math.Max(beyondFlangeDist, x4), 6);

                // All four pitches share one range, so the smallest and largest of them are the
                // values that get tested.
                minVerticalDistOuter = Math.Round(new double[] { maxVerticalDist, x2, z2, z3 }.Min(), 6);
                maxVerticalDistOuter = Math.Round(new double[] { maxVerticalDist, x2, z2, z3 }.Max(), 6);
            }
            else
            {
                // ItemName here is the beam's name, read null-conditionally. Every other result
                // carries the plate's name.
                return new EndPlateBoltGridShallContain1BoltGrid()
                {
                    IsRequirementFulfilled = false,
                    ItemName = beam?.Name,
                    Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                };

            }

            // A value exactly equal to a limit passes.
            if (minVerticalDistInner < requiredVerticalDistanceFromInnerBoltsLimits.Item1 || maxVerticalDistInner > requiredVerticalDistanceFromInnerBoltsLimits.Item2)
            {
                return new BoltGridBeepVerticalRangeInnerBolts_Table()
                {
                    ValueObject = (minVerticalDistInner, maxVerticalDistInner),
                    RequirementObject = (requiredVerticalDistanceFromInnerBoltsLimits.Item1, requiredVerticalDistanceFromInnerBoltsLimits.Item2),
                    ItemName = endPlate.Name,
                    Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                };
            }

            // The distances past the flange are tested against the same inner-bolt limits and
            // reported with the same result type as the check above. A failure here can therefore
            // be told apart only by its values.
            if (minVerticalDistBeyondFlange < requiredVerticalDistanceFromInnerBoltsLimits.Item1 || maxVerticalDistBeyondFlange > requiredVerticalDistanceFromInnerBoltsLimits.Item2)
            {
                return new BoltGridBeepVerticalRangeInnerBolts_Table()
                {
                    ValueObject = (minVerticalDistBeyondFlange, maxVerticalDistBeyondFlange),
                    RequirementObject = (requiredVerticalDistanceFromInnerBoltsLimits.Item1, requiredVerticalDistanceFromInnerBoltsLimits.Item2),
                    ItemName = endPlate.Name,
                    Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                };
            }

            // Only the pitch values are compared with the edge-bolt limits.
            if (minVerticalDistOuter < requiredVerticalDistanceFromEdgeBoltsLimits.Item1 || maxVerticalDistOuter > requiredVerticalDistanceFromEdgeBoltsLimits.Item2)
            {
                return new BoltGridBeepTableVerticalRangeOuterBolts()
                {
                    ValueObject = (minVerticalDistOuter, maxVerticalDistOuter),
                    RequirementObject = (requiredVerticalDistanceFromEdgeBoltsLimits.Item1, requiredVerticalDistanceFromEdgeBoltsLimits.Item2),
                    ItemName = endPlate.Name,
                    Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
                };
            }

            // This is reached only after every test has passed. A horizontal check that was
            // skipped because one side lacked four bolts does not block this result.
            return new BoltGridDetailingOK()
            {
                IsRequirementFulfilled = true,
                ItemName = endPlate?.Name,
                Reference = new PrequalifiedConnectionReference() { Standard = "ANSI/AISC 358-16, ANSI/AISC 358s1-18", Chapter = chapter }
            };
        }

        #endregion

        #region Support methods

        /// <summary>
        /// The method visits every grid in the model and every connected part of each grid. It
        /// matches by reference identity, so an equal but distinct plate instance is not found. A
        /// grid is added once per matching part, so the list can hold duplicates. The order follows
        /// the enumeration of the model's dictionary values, and the list is empty when nothing
        /// matches.
        /// </summary>
        private List<IFastenerGrid> GetPlateConnectorGrids(IPlate plate, IConnectionModel model)
        {
            var beamConnectorGrids = new List<IFastenerGrid>();

            foreach (var grid in model.ConnectorGrids.Values)
            {
                foreach (var connection in grid.ConnectedParts)
                {
                    if (ReferenceEquals(connection.Plate, plate))
                    {
                        beamConnectorGrids.Add(grid);
                    }
                }
            }

            return beamConnectorGrids;
        }
        #endregion
    }
}
