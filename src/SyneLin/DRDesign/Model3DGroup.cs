using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A group of 3D model items (the parts of one member) with its kind and attributes.
    /// </summary>
    public class Model3DGroup : ModelBase
    {
        public int ItemID => Id;

        public int Kind { get; set; }

        public IList<ModelBase> Children { get; } = new List<ModelBase>();

        public T FindAttributeOfType<T>() where T : class
        {
            return GetAttribute<T>();
        }
    }
}
