namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using PrideZa.BimApi;

    /// <summary>
    /// Exchange node at a fixed position. The token is built after the base constructor, so it
    /// records the number already passed there.
    /// </summary>
    internal class Node : BimApiObject, IIdeaNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Node" /> class.
        /// </summary>
        /// <param name="no">The number.</param>
        /// <param name="position">The node position.</param>
        public Node(string no, IdeaVector3D position)
            : base(no)
        {
            this.Token = new PersistenceToken(this);
            this.Vector = position;
        }

        public IdeaVector3D Vector { get; set; }

        /// <summary>
        /// Gets the persistence token.
        /// </summary>
        public IIdeaPersistenceToken Token { get; }
    }
}
