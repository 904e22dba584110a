namespace SyneLin.DRDesign
{
    /// <summary>
    /// Attribute of a 1D member of a 3D design model.
    /// </summary>
    public class Member1DAttr3D
    {
    }
}
