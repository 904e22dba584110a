/*
 * Produces a storage built from the given one with the cross-section removed by its Id. A null
 * cross-section yields the copy unchanged, and this action sets no ChangeLogger.
 */
using CI.Common.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.SMemberModel;

namespace PrideZa.SMemberStore.Actions
{
    public class DeleteCrossSectionAction : SetStorageAction
    {
        public DeleteCrossSectionAction(ICrossSection crossSection, ContainerStorageImmutable currentStorage)
        {
            // need make copy
            ContainerStorageImmutable storage = new ContainerStorageImmutable(currentStorage);

            if (crossSection != null)
            {
                storage.GetContainer<ICrossSection>().Remove(crossSection.Id);
            }
            this.Storage = storage;
        }
    }
}
