namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// A kind of non-conformity an issue stands for.
	/// </summary>
	public interface INonConformity
	{
		/// <summary>
		/// Id of the issue the non-conformity stands for.
		/// </summary>
		System.Guid Purpose { get; }

		/// <summary>
		/// How serious the non-conformity is.
		/// </summary>
		NonConformitySeverity Severity { get; }
	}
}
