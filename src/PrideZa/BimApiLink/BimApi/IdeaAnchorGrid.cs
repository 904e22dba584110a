namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Anchor grid: its anchors, the nodes they stand at, the parts they join and the concrete block below.</summary>
	public class IdeaAnchorGrid : IdeaPersistentObject<IIdeaAnchorGrid>, IIdeaAnchorGrid
	{
		public IdeaAnchorGrid(Identifier<IIdeaAnchorGrid> identifier)
			: base(identifier)
		{
		}

		public IdeaAnchorGrid(string id)
			: base(id)
		{
		}

		public virtual IIdeaNode Origin { get; set; }

		public SyneLin.OpenModel.Geometry3D.CoordSystemByVector CoordinateSystem { get; set; }

		public List<IIdeaNode> ConnectionNodes { get; set; } = new List<IIdeaNode>();

		public List<IIdeaObjectConnectable> ConnectedMembers { get; set; } = new List<IIdeaObjectConnectable>();

		public IIdeaBoltAssembly BoltAssembly { get; set; }

		public SyneLin.OpenModel.Parameters.BoltShearType BoltShearCapacityType { get; set; }

		public SyneLin.OpenModel.Parameters.AnchorType AnchorType { get; set; }

		public IIdeaConcreteBlock ConcreteBlock3D { get; set; }

		public double TCappingThickness { get; set; }

		public bool ClashingReinforcement { get; set; }
	}
}
