using CI.Geometry3D;

namespace SyneLin.DRDesign
{
    /// <summary>A reinforcement bar of a 3D design model.</summary>
    public interface IReinforcement3D
    {
        int Id { get; }

        double Diameter { get; }

        DRMaterial Material { get; }

        /// <summary>Id of the reinforcement operation (the input entity group) that made the bar.</summary>
        int ReinoperationId { get; }

        /// <summary>Axis of the bar.</summary>
        IPolyLine3D Line { get; }

        /// <summary>Local coordinate system of the bar as it was created, before hooks are laid out.</summary>
        IMatrix44 InitialLocalAxisSystem { get; }
    }
}
