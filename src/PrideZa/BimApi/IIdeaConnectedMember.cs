namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaConnectedMember : IIdeaObject
	{
		IIdeaMember1D Member1D { get; }

		IdeaGeometricalType GeometricalType { get; }

		IdeaConnectedMemberType Type { get; }

		IdeaForcesIn IdeaForcesOut { get; }

		IdeaBeamSegmentModelType BeamSegmentModelType { get; }
	}
}
