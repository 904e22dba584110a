namespace GALVENO.Services.NonConformity
{
	/// <summary>The issues a calculation setup knows, found by their id.</summary>
	public interface INonConformitySetup
	{
		/// <summary>The issue with the id, or null when there is none.</summary>
		INonConformityIssue GetNonConformityIssue(System.Guid purpose);
	}
}
