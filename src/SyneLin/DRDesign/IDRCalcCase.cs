namespace SyneLin.DRDesign
{
    public interface IDRCalcCase
    {
        int Id { get; }

        int Number { get; }

        string Name { get; }

        string LocalizationName { get; }

        bool IsActive { get; }
    }
}
