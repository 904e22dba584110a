/*
 * Five ordered grades, stored as unsigned values one to five.
 */
namespace Licensing
{
    internal enum Grade : uint
    {
        /// <summary>
        /// Zero, the default value, matches no named member.
        /// </summary>
        First = 1U,
        Second,
        Third,
        Fourth,
        Fifth
    }
}
