/*
 * Builds a new storage from the given one, applies new and updated materials through the material
 * reducers, then replaces the stored cross-section that has the same Id with the given one. Before
 * replacing it, a difference report between the stored and incoming cross-section is registered in
 * the change logger. The incoming cross-section's material properties are also pointed at the
 * updated material instances. The result is exposed through the inherited Storage and ChangeLogger
 * properties.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.CrossSection;
using CI.Common.Store.Actions;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using MemberStoreReducers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMemberStore.Actions
{
    public class UpdateCrossSectionAction : SetStorageAction
    {
        public UpdateCrossSectionAction(ICrossSection crossSection, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials, ContainerStorageImmutable currentStorage)
        {
            ContainerStorageImmutable storage = new ContainerStorageImmutable(currentStorage);

            ChangeLogger changeLogger = new ChangeLogger();

            if (newMaterials != null)
            {
                if (newMaterials.Count() > 0)
                {
                    AddMaterialsAction addMat = new AddMaterialsAction(newMaterials);
                    new MaterialsAddReducer().Reduce(addMat, storage, changeLogger);
                }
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
                // Report to report architecture
                changeLogger.Add(() => { return ObjectDiffTools.GetDifferences(storage.GetContainer<ICrossSection>()[crossSection.Id], crossSection); });

                // Points each public IMaterial property at the matching updated material, so the
                // cross-section refers to the materials being stored.
                foreach (var item in ReflectionTools.GetAllPublicPropertiesOfType<IMaterial>(crossSection))
                {
                    IMaterial current = item.Item1.GetValue(item.Item2) as IMaterial;
                    // A property that is null, or whose material Id matches no updated material,
                    // is written back with its current value.
                    IMaterial stored = (current == null || updatedMaterials == null) ? null : updatedMaterials.FirstOrDefault(m => m != null && Equals(m.Id, current.Id));
                    item.Item1.SetValue(item.Item2, stored ?? current);
                }

                // Store cross section
                storage.GetContainer<ICrossSection>().UpdateModelItem(crossSection.Id, crossSection);
            }

            this.Storage = storage;
            this.ChangeLogger = changeLogger;
        }
    }
}
