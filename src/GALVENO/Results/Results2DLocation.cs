namespace GALVENO.Results
{
	/// <summary>
	/// How results of 2D members are gathered at a place: averaged at the nodes, or the maximum
	/// over the plates and/or their eccentricity.
	/// </summary>
	public enum Results2DLocation
	{
		AverageResultsAtNodes,
		MaximumResultsAtPlates,
		MaximumResultsAtEccentricity,
		MaximumResultsAtPlatesAndEccentricity,
	}
}
