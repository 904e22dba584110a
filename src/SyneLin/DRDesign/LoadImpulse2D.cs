using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load of a 2D design model: where it comes from, its kind and its direction.
    /// </summary>
    public abstract class LoadImpulse2D : ModelBase
    {
        public ItemOrigin Origin { get; set; }

        public LoadType Type { get; set; }

        public LoadType LoadType { get => Type; set => Type = value; }

        public LoadDirection Direction { get; set; }

        public LoadDirection LoadDirection { get => Direction; set => Direction = value; }

        public LoadProjection Projection { get; set; }
    }
}
