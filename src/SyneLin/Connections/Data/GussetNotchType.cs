/*
 * Notch options for a gusset plate, numbered 0 to 4, with None as 0.
 */
namespace SyneLin.Connections.Data
{
    public enum GussetNotchType
    {
        None = 0,
        Rectangle = 1,
        Roundings_A = 2,
        Roundings_B = 3,
        Member = 4,
    }
}
