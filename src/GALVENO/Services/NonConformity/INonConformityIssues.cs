namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// Collects the issues found when checking.
	/// </summary>
	public interface INonConformityIssues
	{
		/// <summary>
		/// Adds an issue.
		/// </summary>
		void AddNonConformityIssue(INonConformityIssue issue);
	}
}
