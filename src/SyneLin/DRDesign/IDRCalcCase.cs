namespace SyneLin.DRDesign
{
    public interface IDRCalcCase
    {
        int Id { get; }

        int Number { get; }

        string LocalizationName { get; }

        bool IsActive { get; }
    }
}
