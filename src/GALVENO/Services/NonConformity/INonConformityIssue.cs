namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// One issue found when checking an item: what it is, how serious, and the non-conformity behind it.
	/// </summary>
	public interface INonConformityIssue
	{
		/// <summary>
		/// Description of the issue.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Details of the issue.
		/// </summary>
		string Details { get; set; }

		/// <summary>
		/// How serious the issue is.
		/// </summary>
		NonConformitySeverity Severity { get; set; }

		/// <summary>
		/// The non-conformity the issue stands for.
		/// </summary>
		INonConformity GetNonConformity();
	}
}
