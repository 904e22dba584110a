/*
 * Integer codes for paid service types, numbered consecutively from 1 with no gaps.
 */
namespace SyneLin.Common
{
    public static class PaidServiceTypes
    {
        public const int IdeaConcrete = 1;
        public const int IdeaSteel = 2;
        public const int IdeaCss = 3;
        public const int IdeaBracket = 4;
    }
}
