/*
 * Holds shared numeric constants: two small comparison tolerances and a gravitational acceleration
 * of 10.
 */
namespace PrideZa.ZennefenLink
{
    internal static class Constants
    {
        public const double Tolerance = 1e-6;

        public const double ResultsTolerance = 1e-7;

        public const double GravitationalAcceleration = 10;
    }
}
