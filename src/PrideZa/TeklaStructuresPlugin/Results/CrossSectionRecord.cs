namespace PrideZa.TeklaStructuresPlugin.Results
{
	/// <summary>
	/// Key a member's cross-section is looked up by in the import context. Callers only pass it on.
	/// </summary>
	internal class CrossSectionRecord
	{
	}
}
