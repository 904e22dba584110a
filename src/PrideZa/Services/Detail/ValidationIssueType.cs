namespace PrideZa.Services.Detail
{
	/// <summary>
	/// What a detail validation message is about. Plane is not the default, so a message made
	/// without an issue type is not taken for a plane issue.
	/// </summary>
	public enum ValidationIssueType
	{
		ContinuityRegion,
		LCS,
		Materials,
		Plane,
		Thickness
	}
}
