/*
 * Models a connection point as a node, the members meeting at it, and lists of plates, folded
 * plates, bolt grids, welds and cuts, all of which start empty. The `No` property builds an
 * identity from the persistence tokens of these parts, while `NoToString` gives a readable label
 * built only from the members' tokens.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.TeklaStructuresPlugin.Results;
using PrideZa.TeklaStructuresPlugin.Utilities;

using SyneLin.OpenModel.Connection;

using Tekla.Structures.Model;

using PrideZa.BimApi;

namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	internal partial class ConnectionPoint : BimApiObject, IIdeaConnectionPoint
	{
		/// <summary>
		/// The ID joins a fixed prefix with the node's Guid, so `node` must not be null. Every
		/// member must be a `ConnectedMemberTS`, or the cast throws.
		/// </summary>
		public ConnectionPoint(IIdeaNode node, IEnumerable<IIdeaMember1D> members) : base("ID of the new connection point" + node.Guid)
		{
			this.Node = node;
			// `ToList` runs the lambda once, here, so each passed member is marked `AtNodeStart`
			// as a side effect on the caller's objects.
			this.ConnectedMembers = members.Select(x => { var cm = (ConnectedMemberTS)x; cm.AtNodeStart = true; return cm; }).ToList();
			Plates = new List<IIdeaPlate>();
			Welds = new List<IIdeaWeld>();
			Cuts = new List<IIdeaCut>();
			BoltGrids = new List<IIdeaBoltGrid>();
			FoldedPlates = new List<IIdeaFoldedPlate>();
		}

		public ConnectionPoint() : base("ID of the new connection point")
        {
			ConnectedMembers = new List<IIdeaConnectedMember>();
			Plates = new List<IIdeaPlate>();
			Welds = new List<IIdeaWeld>();
			Cuts = new List<IIdeaCut>();
			BoltGrids = new List<IIdeaBoltGrid>();
			FoldedPlates = new List<IIdeaFoldedPlate>();
		}

		public IIdeaPersistenceToken Token
        {
			get
            {
				// A new token wrapping this instance is created on each read.
				return new ConnectionPointID(this);
            }
        }

		public override object No
        {
			get
            {
				// Tokens go in a fixed order: node, members, plates, folded plates, bolt grids,
				// welds, cuts. Items whose token is not a `PersistenceToken` add null entries
				// rather than being skipped.
				List<PersistenceToken> g = new List<PersistenceToken>();
				if (Node != null)
					g.Add(Node.Token as PersistenceToken);

				if (ConnectedMembers != null)
					g.AddRange(ConnectedMembers.Select(cm => { if (cm is ConnectedMemberTS cmts) return cmts.Token as PersistenceToken; return null; }));

				if (Plates != null)
					g.AddRange(Plates.Select(p => p.Token as PersistenceToken));

				if (FoldedPlates != null)
					g.AddRange(FoldedPlates.Select(p => p.Token as PersistenceToken));

				if (BoltGrids != null)
					g.AddRange(BoltGrids.Select(p => p.Token as PersistenceToken));

				if (Welds != null)
					g.AddRange(Welds.Select(p => p.Token as PersistenceToken));

				if (Cuts != null)
					g.AddRange(Cuts.Select(p => p.Token as PersistenceToken));

				return g;
			}
		}

		public override string NoToString
        {
			get
            {
				List<PersistenceToken> g = new List<PersistenceToken>();
				if (ConnectedMembers != null)
					g.AddRange(ConnectedMembers.Select(cm => cm.Member1D?.Token as PersistenceToken));
				
				// Sorting by string makes the label independent of member order: tokens "B" and
				// "A" give "A, B". Null tokens sort first and print as empty text.
				return string.Join(", ", g.OrderBy(x => x?.ToString()).Select(t => t?.ToString()));
			}
		}

		public IIdeaNode Node { get; set; }
		public IEnumerable<IIdeaConnectedMember> ConnectedMembers { get; }
		public IEnumerable<IIdeaPlate> Plates { get; }
		public IEnumerable<IIdeaFoldedPlate> FoldedPlates { get; }
		public IEnumerable<IIdeaBoltGrid> BoltGrids { get; }
		public IEnumerable<IIdeaAnchorGrid> AnchorGrids { get; }
		public IEnumerable<IIdeaWeld> Welds { get; }
		public IEnumerable<IIdeaCut> Cuts { get; }
	}
}
