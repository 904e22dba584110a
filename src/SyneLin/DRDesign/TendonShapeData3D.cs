using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Geometry data for a reinforcement shape
    /// </summary>
    public class TendonShapeData3D : ReinforcementShapeData3D
    {
        /// <inherit/>
        public TendonShapeData3D(double diameter, IPolyLine3D shape) : base(diameter, shape)
        {

        }
    }
}
