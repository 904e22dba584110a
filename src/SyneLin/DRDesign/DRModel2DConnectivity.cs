using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The items of a 2D design model as they are joined: supports (each on its member), members
    /// (parts, loaded areas, ...) and tendons.
    /// </summary>
    public class DRModel2DConnectivity
    {
        public IList<Support> Supports { get; } = new List<Support>();

        public IList<ModelBase> Members { get; } = new List<ModelBase>();

        public IList<ITendon2D> Tendons { get; } = new List<ITendon2D>();
    }
}
