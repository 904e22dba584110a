/*
 * Holds a list of column polylines together with a column distance.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry3D;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
    class SplitColumnLines
    {
        public List<IPolyLine3D> ColumnLines { get; set; }
        public double ColumnDistance { get; set; }
    }
}
