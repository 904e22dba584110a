/*
 * Selects whether the global Z axis points up or down.
 */
namespace PrideZa.ZennefenLink.UserData
{
    internal enum GlobalAxesOrientation
    {
        ZUp,
        ZDown
    }
}
