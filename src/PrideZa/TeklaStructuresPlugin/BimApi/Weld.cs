namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using System.Collections.Generic;
    using SyneLin.OpenModel.Connection;
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;
    using global::Tekla.Structures.Geometry3d;

    /// <summary>
    /// Describes a weld.
    /// </summary>
    internal class Weld : BimApiObject, IIdeaWeld
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Weld" /> class.
        /// </summary>
        /// <param name="context">The import context.</param>
        /// <param name="no">The Tekla model no.</param>
        public Weld(IImportContext context, string no)
            : base(context, no)
        {
            // The token is built after the base constructor so it captures the number already set
            // there. Start and End are looked up from StartNo and EndNo on every read. Material is
            // not looked up at all when MaterialName is null, empty or whitespace; it returns null
            // then.
            this.Token = new PersistenceToken(this);
            // Starts empty rather than null, so callers can enumerate ConnectedParts without a
            // null check. The setter may still replace it, including with null.
            this.ConnectedParts = new List<IIdeaObjectConnectable>();
        }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        /// <value>The thickness.</value>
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
        public IIdeaMaterial Material => string.IsNullOrWhiteSpace(this.MaterialName) ? null : this.GetObject<IIdeaMaterial>(this.MaterialName);

        /// <summary>
        /// Gets the start node.
        /// </summary>
        /// <value>The start node.</value>
        public IIdeaNode Start => this.GetObject<IIdeaNode>(this.StartNo);

        /// <summary>
        /// Gets or sets the start node no.
        /// </summary>
        /// <value>The start node no.</value>
        public Point StartNo { get; set; }

        /// <summary>
        /// Gets the end node.
        /// </summary>
        /// <value>The end node.</value>
        public IIdeaNode End => this.GetObject<IIdeaNode>(this.EndNo);

        /// <summary>
        /// Gets or sets the end node no.
        /// </summary>
        /// <value>The end node no.</value>
        public Point EndNo { get; set; }

        /// <summary>
        /// Gets the connected parts.
        /// </summary>
        public IEnumerable<IIdeaObjectConnectable> ConnectedParts { get; set; }

        /// <summary>
        /// Gets or sets the type of the weld.
        /// </summary>
        public WeldType WeldType { get; set; }

        /// <summary>
        /// Gets the persistence token.
        /// </summary>
        public IIdeaPersistenceToken Token { get; }
    }
}
