/*
 * Two-value uint enum where None is 0 and WholeChain is 1.
 */
using System.Resources;

namespace SyneLin.WsBaseCore
{
    internal enum ActivatorConverter : uint
    {
        None,

        WholeChain
    }
}
