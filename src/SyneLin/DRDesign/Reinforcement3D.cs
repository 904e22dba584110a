using CI.Geometry3D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A reinforcement bar of a 3D design model: its diameter [m] and material.
    /// </summary>
    public class Reinforcement3D : ModelBase, IReinforcement3D
    {
        public double Diameter { get; set; }

        public DRMaterial Material { get; set; }

        /// <summary>Id of the reinforcement operation (the input entity group) that made the bar.</summary>
        public int ReinoperationId { get; set; }

        /// <summary>Axis of the bar.</summary>
        public IPolyLine3D Line { get; set; }

        /// <summary>Local coordinate system of the bar as it was created, before hooks are laid out.</summary>
        public IMatrix44 InitialLocalAxisSystem { get; set; }

        /// <summary>Object (role of the bar, ...) the caller tags the bar with.</summary>
        public object TagObject { get; private set; }

        public void SetTagObject(object tagObject)
        {
            TagObject = tagObject;
        }

        /// <summary>Role of the bar in the cage around an opening (main or diagonal).</summary>
        public ReinfBarInCageType ReinfBarInCageType { get; private set; }

        public void SetReinfBarInCageType(ReinfBarInCageType reinfBarInCageType)
        {
            ReinfBarInCageType = reinfBarInCageType;
        }
    }
}
