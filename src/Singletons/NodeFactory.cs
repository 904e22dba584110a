/*
 * Creates connection nodes from an id, naming each one with ApiObjectIdUtilities and locating it
 * from the client's point for that id.
 */
using Autodesk.AdvanceSteel.Geometry;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;

namespace Singletons
{    
    /// <summary>
    /// Factory for creating nodes from connections data.
    /// </summary>
    internal class NodeFactory : BimObjectProvider<IIdeaNode>
    {
        public NodeFactory(ModelClient client)
            : base(client)
        {
        }

        /// <summary>
        /// The same id supplies the node identity, its name and its point lookup.
        /// </summary>
        public override IIdeaNode Create(string id)
        {
            IdeaNode node = new IdeaNode(id);
            node.Name = ApiObjectIdUtilities.GetNodeName(id);
            node.Vector = ToIdeaVector3D(Client.GetPoint3D(id));
            return node;
        }

        /// <summary>
        /// Each coordinate is converted separately through Units.ToMeters.
        /// </summary>
        IdeaVector3D ToIdeaVector3D(Point3d p)
        {
            return new IdeaVector3D(Units.ToMeters(p.X), Units.ToMeters(p.Y), Units.ToMeters(p.Z));
        }
    }
}
