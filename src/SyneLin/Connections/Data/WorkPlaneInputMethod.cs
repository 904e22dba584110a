/*
 * Int codes for how a work plane's input is given, such as Rotations or ByNormalVector;
 * IWorkPlaneParam.Method carries one of them.
 */
namespace SyneLin.Connections.Data
{
    public enum WorkPlaneInputMethod : int
    {
        Rotations = 0,

        ByNormalVector = 1,
        ePlane3Points = 2
    }
}
