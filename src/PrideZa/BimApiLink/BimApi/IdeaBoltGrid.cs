namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Bolt grid: its bolts, the nodes they stand at and the parts they join.</summary>
	public class IdeaBoltGrid : IdeaPersistentObject<IIdeaBoltGrid>, IIdeaBoltGrid
	{
		public IdeaBoltGrid(Identifier<IIdeaBoltGrid> identifier)
			: base(identifier)
		{
		}

		public IdeaBoltGrid(string id)
			: base(id)
		{
		}

		public virtual IIdeaNode Origin { get; set; }

		public SyneLin.OpenModel.Geometry3D.CoordSystemByVector CoordinateSystem { get; set; }

		public List<IIdeaNode> BoltNodes { get; set; } = new List<IIdeaNode>();

		public List<IIdeaObjectConnectable> BackPlates { get; set; } = new List<IIdeaObjectConnectable>();

		public bool Recalculate { get; set; }

		public SyneLin.OpenModel.Parameters.BoltShearType BoltPlaneType { get; set; }

		public IIdeaBoltAssembly Bolts { get; set; }
	}
}
