namespace SyneLin.DRDesign
{
    public interface IDRModel2D : IDRModel
    {
        DRMember2D Member { get; }

        IDRModel3D Model3D { get; }

        DRModel2DSettings Settings { get; }
    }
}
