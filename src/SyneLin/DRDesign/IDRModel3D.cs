namespace SyneLin.DRDesign
{
    public interface IDRModel3D : IDRModel
    {
    }
}
