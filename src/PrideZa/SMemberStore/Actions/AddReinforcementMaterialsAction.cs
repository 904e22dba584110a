using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Adds the reinforcement materials to the reinforcement materials of the model.</summary>
	public class AddReinforcementMaterialsAction : IAction
	{
		public AddReinforcementMaterialsAction(IList<IMatReinforcement> materials)
		{
			Materials = materials;
		}

		public IList<IMatReinforcement> Materials { get; }
	}
}
