/*
 * Uint enum valued 1 to 4, so its default value 0 names no member.
 */
using System.Net.NetworkInformation;

namespace SyneLin.WsBaseCore
{
    internal enum DeploymentService : uint
    {
        All = 0x00000001,

        None = 0x00000002,

        NoBad = 0x00000003,

        NoGood = 0x00000004
    }
}
