/*
 * A clash record holding a 3D region, its LCS and a thickness, all writable.
 */
namespace SyneLin.Connections.Model
{
    using CI.Geometry3D;

    public interface IClash
    {
        IRegion3D Geometry { get; set; }

        IMatrix44 LCS { get; set; }
        
        double Thickness { get; set; }
    }
}
