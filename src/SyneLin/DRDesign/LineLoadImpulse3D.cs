using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load along a line of a 3D design model, from its start value to its end value.
    /// </summary>
    public class LineLoadImpulse3D : LoadImpulse3D
    {
        public LoadImpulse LoadImpulse { get; set; }

        public LoadImpulse LoadImpulseEnd { get; set; }
    }
}
