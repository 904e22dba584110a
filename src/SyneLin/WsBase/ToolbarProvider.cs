/*
 * Uint enumeration numbered 1 to 5; with no zero member, a default value matches no name.
 */
namespace SyneLin.WsBase;

internal enum ToolbarProvider : uint
{
    #region

    File = 0x1,
    Catalog = 0x2,
    Blob = 0x3,
    Signer = 0x4,
    Certificate = 0x5

    #endregion
}
