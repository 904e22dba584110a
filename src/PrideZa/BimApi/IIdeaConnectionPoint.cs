namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaConnectionPoint : IIdeaPersistentObject
	{
		IIdeaNode Node { get; }

		System.Collections.Generic.IEnumerable<IIdeaConnectedMember> ConnectedMembers { get; }

		System.Collections.Generic.IEnumerable<IIdeaPlate> Plates { get; }

		System.Collections.Generic.IEnumerable<IIdeaFoldedPlate> FoldedPlates { get; }

		System.Collections.Generic.IEnumerable<IIdeaBoltGrid> BoltGrids { get; }

		System.Collections.Generic.IEnumerable<IIdeaAnchorGrid> AnchorGrids { get; }

		System.Collections.Generic.IEnumerable<IIdeaWeld> Welds { get; }

		System.Collections.Generic.IEnumerable<IIdeaCut> Cuts { get; }
	}
}
