namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using SyneLin.OpenModel.Geometry2D;
    using SyneLin.OpenModel.Geometry3D;
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;
    using global::Tekla.Structures.Geometry3d;

    /// <summary>
    /// Describes a plate.
    /// </summary>
    internal class Plate : BimApiObject, IIdeaPlate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Plate" /> class.
        /// </summary>
        /// <param name="context">The import context.</param>
        /// <param name="no">The element no.</param>
        public Plate(IImportContext context, string no)
            : base(context, no)
        {
            // Derived classes such as NegativePlate get their token here too, with the interface
            // resolved from the runtime object. Material and Origin are looked up through
            // GetObject on every read, using MaterialName and OriginNo. So those values must be
            // keys the import context knows when the properties are read, not just when the plate
            // is built.
            this.Token = new PersistenceToken(this);
        }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Gets or sets the material name in Tekla model.
        /// </summary>
        /// <value>The material.</value>
        public string MaterialName { get; set; }

        /// <summary>
        /// Gets the material.
        /// </summary>
        /// <value>The material.</value>
        public IIdeaMaterial Material => this.GetObject<IIdeaMaterial>(this.MaterialName);

        /// <summary>
        /// Gets the plate origin.
        /// </summary>
        /// <value>The origin.</value>
        public IIdeaNode Origin => this.GetObject<IIdeaNode>(this.OriginNo);

        /// <summary>
        /// Gets or sets the plate origin.
        /// </summary>
        /// <value>The origin.</value>
        public Point OriginNo { get; set; }

        /// <summary>
        /// Gets or sets the local coordinate system.
        /// </summary>
        /// <value>The local coordinate system.</value>
        public CoordSystem LocalCoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the plate geometry.
        /// </summary>
        /// <value>The geometry.</value>
        public Region2D Geometry { get; set; }

        /// <summary>
        /// Gets the persistence token.
        /// </summary>
        public IIdeaPersistenceToken Token { get; }
    }
}
