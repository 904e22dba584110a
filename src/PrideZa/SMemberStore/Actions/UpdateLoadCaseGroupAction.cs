using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts a copy of each changed load case in place of the stored load case of its id.</summary>
	public class UpdateLoadCaseGroupAction : LoadAction
	{
		public UpdateLoadCaseGroupAction(IEnumerable<IStructureLoadCase> loadCases)
		{
			LoadCases = loadCases;
		}

		public IEnumerable<IStructureLoadCase> LoadCases { get; }
	}
}
