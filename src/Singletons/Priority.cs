/*
 * Five priority levels, numbered 1 (Lowest) through 5 (Highest), so larger values mean higher
 * priority.
 */
namespace Singletons
{
    enum Priority : uint
    {
        Lowest = 1,

        Low = 2,

        Normal = 3,

        High = 4,

        Highest = 5,
    }
}
