/*
 * Builds a new storage from the given one, applies new and updated materials to it through the
 * material reducers, then adds a cross-section under its Id. The result and the change log are
 * exposed through the inherited Storage and ChangeLogger properties. Materials are reduced before
 * the cross-section is handled. The cross-section's material references are pointed at the updated
 * instances before it is stored.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.CrossSection;
using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using MemberStoreReducers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMemberStore.Actions
{
    public class AddCrossSectionAction : SetStorageAction
    {
        public AddCrossSectionAction(ICrossSection crossSection, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials, ContainerStorageImmutable currentStorage)
        {
            ContainerStorageImmutable storage = new ContainerStorageImmutable(currentStorage);

            ChangeLogger changeLogger = new ChangeLogger();

            // A null or empty list skips the add reducer entirely.
            if (newMaterials != null && newMaterials.Count() > 0)
            {
                AddMaterialsAction addMat = new AddMaterialsAction(newMaterials);
                new MaterialsAddReducer().Reduce(addMat, storage, changeLogger);
            }

            if (updatedMaterials != null)
            {
                if (updatedMaterials.Count() > 0)
                {
                    foreach (IMaterial material in updatedMaterials)
                    {
                        UpdateMaterialAction update = new UpdateMaterialAction(material);
                        new MaterialUpdateReducer().Reduce(update, storage, changeLogger);
                    }
                }
            }

            // if null we cannot create new cross-section
            if (crossSection != null)
            {
                // Points each public IMaterial property at the matching updated material, so the
                // cross-section refers to the materials being stored.
                foreach (var item in ReflectionTools.GetAllPublicPropertiesOfType<IMaterial>(crossSection))
                {
                    IMaterial current = item.Item1.GetValue(item.Item2) as IMaterial;
                    // Matches by Id only. A property holding a material with Id 7 is swapped for
                    // the updatedMaterials entry with Id 7. If no entry matches, or the property
                    // is null, the current value is written back unchanged.
                    IMaterial stored = (current == null || updatedMaterials == null) ? null : updatedMaterials.FirstOrDefault(m => m != null && Equals(m.Id, current.Id));
                    item.Item1.SetValue(item.Item2, stored ?? current);
                }

                storage.GetContainer<ICrossSection>().Add(crossSection, crossSection.Id);
            }

            this.Storage = storage;
            this.ChangeLogger = changeLogger;
        }
    }
}
