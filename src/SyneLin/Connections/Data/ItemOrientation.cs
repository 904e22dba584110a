/*
 * Orientation options for an item, numbered 0 to 4, starting with Perpendicular.
 */
namespace SyneLin.Connections.Data
{
    public enum ItemOrientation
    {
        Perpendicular = 0,

        Horizontal = 1,

        Vertical = 2,

        Custom = 3,
        Global = 4,
    }
}
