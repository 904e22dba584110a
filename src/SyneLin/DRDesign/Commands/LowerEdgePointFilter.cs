using System;
using System.Windows;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Finds the entry kept for a crossing point on the toe side of a distributed support's
    /// footprint: the entry at the same point.
    /// </summary>
    public class LowerEdgePointFilter
    {
        private const double Tolerance = 1e-5;

        /// <summary>The crossing point looked for.</summary>
        public Point Candidate { get; set; }

        /// <summary>True when <paramref name="entry"/> lies at <see cref="Candidate"/>.</summary>
        public bool Matches(Tuple<Point, double> entry)
        {
            return entry != null && (entry.Item1 - Candidate).Length <= Tolerance;
        }
    }
}
