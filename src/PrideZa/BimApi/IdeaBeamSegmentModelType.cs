namespace PrideZa.BimApi
{
	// How the segment of a connected member is modelled.
	public enum IdeaBeamSegmentModelType
	{
		Automatic,
	}
}
