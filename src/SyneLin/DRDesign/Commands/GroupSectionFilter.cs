using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// The member groups trimmed at the beginning (<see cref="FirstGroup"/>) and at the end
    /// (<see cref="SecondGroup"/>) of a member, and the search of the solver points at those
    /// trimmed sections.
    /// </summary>
    public class GroupSectionFilter
    {
        private const double Tolerance = 1e-6;

        /// <summary>Group trimmed at its beginning; null when none is.</summary>
        public Model2DGroup FirstGroup { get; set; }

        /// <summary>Group trimmed at its end; null when none is.</summary>
        public Model2DGroup SecondGroup { get; set; }

        /// <summary>
        /// True when <paramref name="point"/> is the solver point at the section at the start
        /// (position zero) of the member line of <see cref="FirstGroup"/>.
        /// </summary>
        public bool IsFirstGroupZeroSection(SolverData point)
        {
            IPolyLine2D line = FirstGroup?.GetAttribute<Member1DAttribute>()?.Member2D2;
            return line != null && IsAt(point, line.StartPoint);
        }

        /// <summary>
        /// True when <paramref name="point"/> is the solver point at the section at the end of
        /// the member line of <see cref="SecondGroup"/>.
        /// </summary>
        public bool IsSecondGroupNonZeroSection(SolverData point)
        {
            IPolyLine2D line = SecondGroup?.GetAttribute<Member1DAttribute>()?.Member2D2;
            return line != null && line.Segments.Count > 0 && IsAt(point, line.Segments.Last().EndPoint);
        }

        private static bool IsAt(SolverData point, Point location)
        {
            return point is Point2D point2D && (point2D.Location - location).Length <= Tolerance;
        }
    }
}
