namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Node: a point of the model.</summary>
	public class IdeaNode : IdeaPersistentObject<IIdeaNode>, IIdeaNode
	{
		public IdeaNode(Identifier<IIdeaNode> identifier)
			: base(identifier)
		{
		}

		public IdeaNode(string id)
			: base(id)
		{
		}

		public IdeaVector3D Vector { get; set; }
	}
}
