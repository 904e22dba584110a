/*
 * Resolves a material id into an IdeaMaterialByName that is always marked as steel, falling back
 * to a name built from the id alone when InstanceHolder0193 finds no material.
 */
using ASDataObjects.AstorBase;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;

namespace Singletons
{
    internal class MaterialFactory : BimObjectProvider<IIdeaMaterial>
    {
        public MaterialFactory(ModelClient client)
            : base(client)
        {
        }

        public override IIdeaMaterial Create(string id)
        {
            Material materialById = InstanceHolder0193.Invoke(InstanceHolder071.Call(this), id);
            if (materialById == null)
            {
                // When UnityHolder.Call reports true for the id, resource string 548 replaces it,
                // so the fallback material is keyed by that string instead.
                string key = ((!UnityHolder.Call(id)) ? id : StringResources.Get(548));
                IdeaMaterialByName defaultMaterial = SingletonHolder65.Call(key);
                InstanceHolder1112.Invoke(defaultMaterial, MaterialType.Steel);
                ConstantGroup139.Invoke(defaultMaterial, key);
                return defaultMaterial;
            }

            IdeaMaterialByName material = SingletonHolder65.Call(id);
            InstanceHolder1112.Invoke(material, MaterialType.Steel);
            // The value passed to ConstantGroup139 is InstanceHolder0924 of the material, unless
            // UnityHolder.Call reports true for it; then SharedHolder79 composes it from
            // InstanceHolder0234, resource 527 and SelfInstanceHolder93.
            ConstantGroup139.Invoke(material, UnityHolder.Call((materialById != null) ? InstanceHolder0924.Call(materialById) : null) ? SharedHolder79.Call(InstanceHolder0234.Invoke(materialById).ToString(), StringResources.Get(527), SelfInstanceHolder93.Invoke(materialById)) : InstanceHolder0924.Invoke(materialById));
            return material;
        }
    }
}
