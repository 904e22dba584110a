namespace SyneLin.DRDesign
{
    /// <summary>
    /// A reinforcement bar of a 3D design model: its diameter [m] and material.
    /// </summary>
    public class Reinforcement3D : ModelBase, IReinforcement3D
    {
        public double Diameter { get; set; }

        public DRMaterial Material { get; set; }

        /// <summary>Object (role of the bar, ...) the caller tags the bar with.</summary>
        public object TagObject { get; private set; }

        public void SetTagObject(object tagObject)
        {
            TagObject = tagObject;
        }
    }
}
