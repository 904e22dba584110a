namespace GALVENO.Services.NonConformity
{
	/// <summary>Marks an issue that holds only while the check that raised it runs.</summary>
	public interface IScopedLifetimeNonConformityIssue : INonConformityIssue
	{
	}
}
