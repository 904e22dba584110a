// Stands in for the Tekla Structures API's work plane (host program's API, not rebuilt): the
// coordinate system in which points are given and read; the model keeps the current one.
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class TransformationPlane
    {
        public TransformationPlane()
            : this(new CoordinateSystem())
        {
        }

        public TransformationPlane(CoordinateSystem coordinateSystem)
        {
            CoordinateSystem = coordinateSystem;
        }

        public TransformationPlane(Point origin, Vector axisX, Vector axisY)
            : this(new CoordinateSystem(origin, axisX, axisY))
        {
        }

        public CoordinateSystem CoordinateSystem { get; }
    }

    public class WorkPlaneHandler
    {
        private TransformationPlane current = new TransformationPlane();

        public TransformationPlane GetCurrentTransformationPlane() => current;

        public bool SetCurrentTransformationPlane(TransformationPlane plane)
        {
            current = plane ?? new TransformationPlane();
            return true;
        }
    }
}
