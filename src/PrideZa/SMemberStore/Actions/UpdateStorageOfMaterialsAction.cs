/*
 * Adds new and updated materials to a copy of the given storage and gives each component of the
 * changed cross-section the first material of a non-empty list; without a material container only
 * the copy is kept.
 */
namespace PrideZa.SMemberStore.Actions
{
	using System.Collections.Generic;
	using GALVENO.StructModel.Libraries.CrossSection;
	using GALVENO.StructModel.Libraries.Material;
	using PrideZa.SMemberModel;

	public class UpdateStorageOfMaterialsAction : SetStorageAction
	{
		public UpdateStorageOfMaterialsAction(ICrossSection changedCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials, ContainerStorageImmutable storage)
		{
			this.Storage = new ContainerStorageImmutable(storage);

			if (this.Storage.TryGetContainer<IMaterial>(out CI.DataModel.IContainer<IMaterial> container))
			{
				var listOfChangedCss = changedCss.Components;
				if (newMaterials != null && newMaterials.Count > 0)
				{
					foreach (var material in newMaterials)
					{
						container.Add(material, material.Id);
					}
					foreach (var css in listOfChangedCss)
					{
						css.Material = newMaterials[0];
					}
				}

				// This block runs second, so when both lists hold materials every component ends
				// with updatedMaterials[0].
				if (updatedMaterials != null && updatedMaterials.Count > 0)
				{
					foreach (var material in updatedMaterials)
					{
						container.Add(material, material.Id);
					}

					foreach (var css in listOfChangedCss)
					{
						css.Material = updatedMaterials[0];
					}
				}
			}
		}
	}
}
