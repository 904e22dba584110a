/*
 * Extends Plane3D with the plate the surface belongs to; Plate has a private setter, so only the
 * constructors set it.
 */
using CI.Geometry3D;
using Newtonsoft.Json;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
    public class PlateSurface : Plane3D
    {
        /// <summary>
        /// Only the plate is stored here; the plane keeps whatever the parameterless Plane3D
        /// constructor gives it.
        /// </summary>
        public PlateSurface(IPlate plate)
        {
            this.Plate = plate;
        }

        public PlateSurface(IPlate plate, System.Windows.Media.Media3D.Point3D point, System.Windows.Media.Media3D.Vector3D normal)
            : base(point, normal)
        {
            this.Plate = plate;
        }

        public IPlate Plate { get; private set; }
    }
}
