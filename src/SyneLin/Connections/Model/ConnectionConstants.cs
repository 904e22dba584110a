/*
 * Shared numeric tolerances for weld overlap, parallel plate, point position, parallel line and
 * perpendicular checks.
 */
namespace SyneLin.Connections.Model
{
    public static class ConnectionConstants
    {
        public const double WeldOverlapCheckLimit = 0.0001;

        public const double ParallelPlateCheckLimit = 1.7453292519057202e-05;

        public const double PointPositionCheckLimit = 0.001;

        public const double ParallelLineCheckLimit = 0.01;

        public const double PerpendicularCheckLimit = 0.0001;
    }
}
