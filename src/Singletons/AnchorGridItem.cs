/*
 * Represents an anchor grid that keeps its origin only as a node number, so every read of Origin
 * resolves that number to a node through the base class Get lookup.
 */
using Autodesk.AdvanceSteel.CADLink.Database;
using PrideZa.BimApi;

namespace Singletons
{
	internal class AnchorGridItem : PrideZa.BimApiLink.BimApi.IdeaAnchorGrid
	{
		private string _originNo;
		private readonly string _no;

		protected AnchorGridItem(PrideZa.BimApiLink.Identifiers.Identifier<IIdeaAnchorGrid> identifier) : base(identifier)
		{
		}

		public AnchorGridItem(string no) : base(no)
		{
			_no = no;
		}

		public override IIdeaNode Origin => Get<IIdeaNode>(_originNo);

		public string OriginNo { get => _originNo; set => _originNo = value; }
		public string No => _no;
	}
}
