/*
 * Offers four local axes choices: Z up, Z down, or Y up with an X or Z direction.
 */
namespace PrideZa.ZennefenLink.UserData
{
    internal enum LocalAxesOrientation
    {
        ZUp,
        ZDown,
        YUpXDirection,
        YUpZDirection
    }
}
