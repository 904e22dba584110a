using GALVENO.StructModel.Libraries.Material;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts the changed material in place of the material of the same id in the model.</summary>
	public class UpdateMaterialAction : IAction
	{
		public UpdateMaterialAction(IMaterial material)
		{
			Material = material;
		}

		public IMaterial Material { get; }
	}
}
