namespace SyneLin.DRDesign
{
    /// <summary>
    /// A post-tensioned tendon of a design model.
    /// </summary>
    public class PostTendon2D : Tendon2D
    {
    }
}
