namespace SyneLin.DRDesign
{
    /// <summary>
    /// A part of a member of a 3D design model.
    /// </summary>
    public class MemberPart3D : MemberPart
    {
    }
}
