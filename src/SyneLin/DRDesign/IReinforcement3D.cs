namespace SyneLin.DRDesign
{
    /// <summary>A reinforcement bar of a 3D design model.</summary>
    public interface IReinforcement3D
    {
        int Id { get; }

        double Diameter { get; }

        DRMaterial Material { get; }
    }
}
