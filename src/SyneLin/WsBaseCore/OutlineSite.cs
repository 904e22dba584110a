/*
 * Uint enum with two members, where Execute is 0 and Install is 1.
 */
using System.ComponentModel.Design;

namespace SyneLin.WsBaseCore
{
    internal enum OutlineSite : uint
    {
        Execute,

        Install
    }
}
