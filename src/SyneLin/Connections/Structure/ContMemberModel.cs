using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
	/// <summary>
	/// The connected beam of a continuous-member model (the model of one design member in the
	/// substructure, see MemberInSubstructureModelFactory): a connected beam of that model that also
	/// keeps the design member it stands for, the member's parts from the structure model, the
	/// connectable part in the connection model and its member type.
	/// </summary>
	public class ContMemberModel : ConnectedBeam, IContMemberModel
	{
		/// <summary>
		/// A beam of <paramref name="model"/>: its part factory works with the model's connection
		/// factory.
		/// </summary>
		public ContMemberModel(IConnectionModel model)
			: base(model?.Factory as ConnectionFactory)
		{
			Parts = new List<IMemberModel>();
		}

		public IDesignMemberInSubStructure DesignMember { get; set; }

		public IList<IMemberModel> Parts { get; set; }

		public IConnectedBeam Geometry { get; set; }

		public ConnectedMemberType MemberType { get; set; }
	}
}
