/*
 * Pairs a modified plate with a list of cut polylines.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands
{
    internal sealed class PlateCutData
    {
        public IPlate ModifiedPlate { get; set; }
        public IList<IPolyLine3D> Cut { get; set; }
    }
}
