/*
 * Global axis codes X, Y and Z as 0, 1 and 2, stored in a short.
 */
namespace SyneLin.Connections
{
    public enum OrientationType : short
    {
        GlobalX = 0,

        GlobalY = 1,

        GlobalZ = 2,
    }
}
