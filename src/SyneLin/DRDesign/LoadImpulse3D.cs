using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load of a 3D design model: its kind, its direction and the height it acts at.
    /// </summary>
    public abstract class LoadImpulse3D : ModelBase
    {
        public LoadType LoadType { get; set; }

        public LoadDirection LoadDirection { get; set; }

        /// <summary>Z of the load's position in the model [m].</summary>
        public double GeometricPositionZ { get; set; }
    }
}
