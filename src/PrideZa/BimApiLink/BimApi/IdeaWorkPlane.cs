namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Work plane through an origin node, given by its normal.</summary>
	public class IdeaWorkPlane : IdeaObject<IIdeaWorkPlane>, IIdeaWorkPlane
	{
		public IdeaWorkPlane(Identifier<IIdeaWorkPlane> identifier)
			: base(identifier)
		{
		}

		public IdeaWorkPlane(string id)
			: base(id)
		{
		}

		public virtual IIdeaNode Origin { get; set; }

		public IdeaVector3D Normal { get; set; }
	}
}
