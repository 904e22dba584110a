namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;
    using global::Tekla.Structures.Geometry3d;

    /// <summary>
    /// Work plane given by an origin point and a normal. Unlike the plate, weld and node here, it
    /// builds no persistence token. Origin is looked up from OriginNo on every read.
    /// </summary>
    internal partial class WorkPlane : BimApiObject, IIdeaWorkPlane
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkPlane"/> class.
        /// </summary>
        /// <param name="context">Import context.</param>
        /// <param name="no">The WorkPlane no.</param>
        public WorkPlane(IImportContext context, string no)
            : base(context, no)
        {
        }

        /// <summary>
        /// the WorkPlane origin no
        /// </summary>
        public Point OriginNo { get; set; }

        /// <summary>
        /// Gets the origin node.
        /// </summary>
        /// <value>The origin node.</value>
        public IIdeaNode Origin => this.GetObject<IIdeaNode>(this.OriginNo);

        /// <summary>
        /// Gets or sets the normal.
        /// </summary>
        /// <value>The normal.</value>
        public IdeaVector3D Normal { get; set; }
    }
}
