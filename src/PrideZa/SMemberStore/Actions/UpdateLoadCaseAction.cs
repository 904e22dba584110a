using GALVENO.StructModel.Loading;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts a copy of the changed load case in place of the load case stored under <see cref="CaseId"/>.</summary>
	public class UpdateLoadCaseAction : LoadAction
	{
		public UpdateLoadCaseAction(IStructureLoadCase loadCase, int caseId)
		{
			LoadCase = loadCase;
			CaseId = caseId;
		}

		public IStructureLoadCase LoadCase { get; }

		/// <summary>Id of the stored load case the changed one replaces.</summary>
		public int CaseId { get; }
	}
}
