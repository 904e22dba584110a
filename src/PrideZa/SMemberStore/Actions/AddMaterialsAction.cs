using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Adds the materials to the materials of the model.</summary>
	public class AddMaterialsAction : IAction
	{
		public AddMaterialsAction(IList<IMaterial> materials)
		{
			Materials = materials;
		}

		public IList<IMaterial> Materials { get; }
	}
}
