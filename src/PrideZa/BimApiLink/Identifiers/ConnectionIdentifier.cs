namespace PrideZa.BimApiLink.Identifiers
{
	using System.Collections.Generic;
	using PrideZa.BimApi;

	/// <summary>
	/// Identifies a connection point by its node and the parts that meet there.
	/// </summary>
	public class ConnectionIdentifier<T> : ImmutableIdentifier<T>
		where T : IIdeaConnectionPoint
	{
		public ConnectionIdentifier(object id, ImmutableIdentifier<IIdeaNode> nodeId)
			: base(id)
		{
			NodeId = nodeId;
		}

		public ImmutableIdentifier<IIdeaNode> NodeId { get; }

		public ICollection<ImmutableIdentifier<IIdeaConnectedMember>> Members { get; set; } = new List<ImmutableIdentifier<IIdeaConnectedMember>>();

		public ICollection<ImmutableIdentifier<IIdeaPlate>> Plates { get; set; } = new List<ImmutableIdentifier<IIdeaPlate>>();

		public ICollection<ImmutableIdentifier<IIdeaFoldedPlate>> FoldedPlates { get; set; } = new List<ImmutableIdentifier<IIdeaFoldedPlate>>();

		public ICollection<ImmutableIdentifier<IIdeaBoltGrid>> BoltGrids { get; set; } = new List<ImmutableIdentifier<IIdeaBoltGrid>>();

		public ICollection<ImmutableIdentifier<IIdeaAnchorGrid>> AnchorGrids { get; set; } = new List<ImmutableIdentifier<IIdeaAnchorGrid>>();

		public ICollection<ImmutableIdentifier<IIdeaWeld>> Welds { get; set; } = new List<ImmutableIdentifier<IIdeaWeld>>();

		public ICollection<ImmutableIdentifier<IIdeaCut>> Cuts { get; set; } = new List<ImmutableIdentifier<IIdeaCut>>();
	}
}
