/*
 * A cross-section geometry is a list of parts, and each part pairs a 2D region with a list of
 * plates.
 */
using System.Collections;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using CI.BasicTypes;
using CI.Geometry2D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
    internal sealed class CssGeometry
    {
        public IList<Part> Parts { get; set; }
    }

    internal sealed class Part
    {
        public IList<IPlate> Plates { get; set; }
        public IRegion2D Geometry { get; set; }
    }
}
