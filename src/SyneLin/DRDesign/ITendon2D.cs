namespace SyneLin.DRDesign
{
    public interface ITendon2D
    {
        int Id { get; }

        string Name { get; }

        double Diameter { get; }

        double TotalArea { get; }

        /// <summary>Guid of the group (<see cref="Model2DGroup.Guid"/>) the tendon belongs to.</summary>
        System.Guid ParentGroup { get; }
    }
}
