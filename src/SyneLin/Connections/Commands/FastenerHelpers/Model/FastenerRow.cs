/*
 * One fastener row entry with column, row and point, an optional inclined top outline and a list
 * of grid points in FastenersVertex2; the debugger shows Col, Row and Point.
 */
using CI.Geometry3D;
using SyneLin.Connections.Commands.ConnectionFastenerManagement;
using SyneLin.OpenModel.Geometry3D;
using System.Collections.Generic;
using System.Diagnostics;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
    [DebuggerDisplay("{Col}, {Row}, {Point}")]
    public class FastenerRow
    {
        public int Col { get; set; }

        public int Row { get; set; }

        public IPoint3D Point { get; set; }

        public VertInclinedTopOutline VertInclinedTopOutline { get; set; }

        public List<RowColGridPoint> FastenersVertex2 { get; set; }

        public FastenerRow()
        {
        }
    }
}
