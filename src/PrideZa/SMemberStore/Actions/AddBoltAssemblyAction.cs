using GALVENO.StructModel.Libraries.Material;
using PrideZa.SMemberModel;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// A <see cref="SetStorageAction"/> for new <see cref="IBoltAssembly"/>.
    /// </summary>
    public class AddBoltAssemblyAction : SetStorageAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddBoltAssemblyAction"/> class.
        /// </summary>
        /// <param name="boltAssembly">A <see cref="IBoltAssembly"/>.</param>
        /// <param name="newMaterials">A list of <see cref="IMaterial"/>.</param>
        /// <param name="updatedMaterials">A list of <see cref="IMaterial"/>.</param>
        /// <param name="currentStorage">A current <see cref="ContainerStorageImmutable"/>.</param>
        public AddBoltAssemblyAction(IBoltAssembly boltAssembly, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials, ContainerStorageImmutable currentStorage)
        {
            // The constructor copies currentStorage rather than editing it, so the caller's
            // storage stays unchanged and the copy becomes the next state.
            ContainerStorageImmutable newSMember = new ContainerStorageImmutable(currentStorage);
            // With both lists empty the material container is never fetched; null lists throw
            // here.
            if (newMaterials.Count > 0 || updatedMaterials.Count > 0)
            {
                var libMaterials = newSMember.GetContainer<IMaterial>();
                foreach (IMaterial newMat in newMaterials)
                {
                    // New and updated materials both go through SetImmutable, with IsCloned()
                    // passed as its second argument.
                    libMaterials.SetImmutable(newMat, newMat.IsCloned());
                }
                foreach (IMaterial updMat in updatedMaterials)
                {
                    libMaterials.SetImmutable(updMat, updMat.IsCloned());
                }
            }
            // The assembly is stored after the materials, so any material it refers to is already
            // present in this copy.
            newSMember.GetContainer<IBoltAssembly>().SetImmutable(boltAssembly, boltAssembly.IsCloned());
            this.Storage = newSMember;
        }
    }
}
