namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers
{
	/// <summary>
	/// Gives the citation text of a clause of the design code (and code edition) a report is written to.
	/// </summary>
	public interface ICodeReferenceProvider
	{
		string GetSteel(ReferenceSteel reference);

		string GetConcrete(ReferenceConcrete reference);

		string GetCommon(ReferenceCommon reference);
	}
}
