using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Geometry of a reinforcement bar in 3D: its diameter and its polyline.
    /// </summary>
    public class ReinforcementShapeData3D
    {
        public ReinforcementShapeData3D(double diameter, IPolyLine3D shape)
        {
            Diameter = diameter;
            Polyline = shape;
        }

        public double Diameter { get; }

        public IPolyLine3D Polyline { get; }

        public IList<ISegment3D> Segments => Polyline.Segments;
    }
}
