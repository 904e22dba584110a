using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load at a point of a 2D design model, with its components in the load's directions. The
    /// callers name the point and the components two ways each; those names read and write the
    /// same values.
    /// </summary>
    public class PointLoadImpulse2D : LoadImpulse2D
    {
        public Point2D Location { get; set; }

        public Point2D Point { get => Location; set => Location = value; }

        /// <summary>Id of the cross-section or node the load was taken from.</summary>
        public int CSGuid { get; set; }

        public LoadImpulse Impulse { get; set; }

        public LoadImpulse LoadImpulse { get => Impulse; set => Impulse = value; }

        /// <summary>Rotation of the load's components [rad].</summary>
        public double Coefficient { get; set; }
    }
}
