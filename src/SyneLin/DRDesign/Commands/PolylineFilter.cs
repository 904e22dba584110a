using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>Finds the model lines that lie on a given polyline.</summary>
    public class PolylineFilter
    {
        private const double Tolerance = 1e-5;

        /// <summary>The polyline the lines are compared with.</summary>
        public IPolyLine2D Polyline { get; set; }

        /// <summary>
        /// True when <paramref name="line"/> is a <see cref="Line2D"/> whose geometry has all its
        /// points on <see cref="Polyline"/>.
        /// </summary>
        public bool IsLineOnPolyline(SolverData line)
        {
            IPolyLine2D geometry = (line as Line2D)?.Geometry;
            if (geometry == null || Polyline == null)
            {
                return false;
            }

            if (double.IsNaN(GeomOperation.GetPositionOnPolyLine(Polyline, geometry.StartPoint, Tolerance)))
            {
                return false;
            }

            foreach (ISegment2D segment in geometry.Segments)
            {
                if (double.IsNaN(GeomOperation.GetPositionOnPolyLine(Polyline, segment.EndPoint, Tolerance)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
