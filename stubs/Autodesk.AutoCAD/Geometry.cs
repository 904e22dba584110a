// Stands in for the AutoCAD API's geometry namespace (host program's API, not rebuilt): the code only
// names Matrix3d in a using alias and calls nothing on it.
namespace Autodesk.AutoCAD.Geometry
{
    public class Matrix3d { }
}
