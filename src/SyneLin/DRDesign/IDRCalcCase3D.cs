namespace SyneLin.DRDesign
{
    public interface IDRCalcCase3D : IDRCalcCase
    {
    }
}
