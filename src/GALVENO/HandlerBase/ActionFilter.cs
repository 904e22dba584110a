/*
 * FN is zero and the other members are distinct powers of two, so they can be combined bitwise.
 */
namespace GALVENO.HandlerBase
{
    public enum ActionFilter
    {
        FN = 0,
        FA = 1,
        FB = 2,
        FC = 4,
        FD = 8,

    }
}
