using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADAccess;
using PrideZa.BimApi;

namespace Singletons
{
	/// <summary>
	/// Bolt grid whose origin node is looked up by OriginNo whenever Origin is read.
	/// </summary>
	internal class BoltGridItem : PrideZa.BimApiLink.BimApi.IdeaBoltGrid
	{
		public BoltGridItem(PrideZa.BimApiLink.Identifiers.Identifier<IIdeaBoltGrid> identifier) : base(identifier)
		{
		}

		/// <summary>
		/// Only this constructor sets No; the identifier constructor leaves it null.
		/// </summary>
		public BoltGridItem(string no) : base(no)
		{
			No = no;
		}

		public string No { get; }

		/// <summary>
		/// OriginNo must be set before Origin is read, since the lookup uses its current value.
		/// </summary>
		public override IIdeaNode Origin => Get<IIdeaNode>(OriginNo);

		public string OriginNo { get; set; }
	}

	#region BoltAssemblyItem

	/// <summary>
	/// Implementation of IIdeaBoltAssembly for AS
	/// </summary>
	internal class BoltAssemblyItem : PrideZa.BimApiLink.BimApi.IdeaBoltAssembly
	{
		/// <summary>
		/// Currently referenced material
		/// </summary>
		private string _materialNo;

		/// <summary>
		/// C-ctor
		/// </summary>
		/// <param name="identifier"></param>
		public BoltAssemblyItem(PrideZa.BimApiLink.Identifiers.Identifier<IIdeaBoltAssembly> identifier) : base(identifier)
		{
		}

		/// <summary>
		/// C-ctor
		/// </summary>
		/// <param name="no"></param>
		public BoltAssemblyItem(string no) : base(no)
		{
		}

		/// <summary>
		/// Returns currently referenced IIdeaMaterial for AS
		/// </summary>
		public override IIdeaMaterial Material => Get<IIdeaMaterial>(MaterialNo);

		/// <summary>
		/// Gets/sets referenced material identifier
		/// </summary>
		public string MaterialNo { get => _materialNo; set => _materialNo = value; }
	}

	#endregion
}
