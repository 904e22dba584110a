/*
 * Builds a new storage from the current one, adds one library item to the container matching its
 * type, and exposes that storage as the action's Storage.
 */
using PrideZa.SMemberModel;

using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.DataModel;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class SetModifiedMaterialItemAction : SetStorageAction
	{
		public SetModifiedMaterialItemAction(IModelItem item, ContainerStorageImmutable currentStorage)
		{
			ContainerStorageImmutable newStorage = new ContainerStorageImmutable(currentStorage);

            switch (item)
            {
			// Cases are tried in order, so an item that is both IMatReinforcement and IMaterial
			// goes to the reinforcement container; an item matching no case adds nothing.
			case IMatReinforcement reinforcement:
				newStorage.GetContainer<IMatReinforcement>().Create(reinforcement, reinforcement.GetIdString());
				break;
			case IMaterial material:
				newStorage.GetContainer<IMaterial>().Create(material, material.GetIdString());
				break;
			case ICrossSection section:
				newStorage.GetContainer<ICrossSection>().Create(section, section.GetIdString());
				break;
			case IBoltAssembly boltAssembly:
				newStorage.GetContainer<IBoltAssembly>().Create(boltAssembly, boltAssembly.GetIdString());
				break;
			}

			this.Storage = newStorage;
		}
	}
}
