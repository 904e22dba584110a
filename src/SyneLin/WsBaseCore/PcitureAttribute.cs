/*
 * Uint enum valued 1 through 5, so zero is not a named member.
 */
namespace SyneLin.WsBaseCore
{
    internal enum PcitureAttribute : uint
    {
        File = 0x00000001,

        Catalog = 0x00000002,
        Blob = 0x00000003,
        Signer = 0x00000004,
        Certificate = 0x00000005
    }
}
