namespace SyneLin.DRDesign
{
    public interface ITendon2D
    {
        int Id { get; }

        string Name { get; }

        double Diameter { get; }

        double TotalArea { get; }
    }
}
