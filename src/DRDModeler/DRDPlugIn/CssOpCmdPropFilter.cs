/*
 * Each member is its own bit, so members combine: I | U is 8 + 16 = 24.
 */
namespace DRDModeler.DRDPlugIn
{
    [System.Flags]
    public enum CssOpCmdPropFilter
    {
        Nothing = 0,
        ForUserHide = 1 << 0,
        OnlySingleRolled = 1 << 1,
        NotGcss = 1 << 2,
        I = 1 << 3,
        U = 1 << 4,
        L = 1 << 5,
        T = 1 << 6
    }
}
