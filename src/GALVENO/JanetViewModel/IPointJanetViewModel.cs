/*
 * Point view model contract exposing editable X, Y and Z coordinates.
 */
using CI.Geometry3D;
using GALVENO.HandlerBase;
using GALVENO.JIG;

namespace GALVENO.JanetViewModel
{
    public interface IPointJanetViewModel
    {
        double CoordinateX { get; set; }
        double CoordinateY { get; set; }
        double CoordinateZ { get; set; }


    }
}
