/*
 * Defines a uint-backed chain scope whose zero value, None, is the default.
 */
namespace Holders
{
    enum ChainScope : uint
    {
        None = 0,
        WholeChain = 1
    }
}
