namespace SyneLin.DRDesign
{
    public interface IDRCalcCase2D : IDRCalcCase
    {
    }
}
