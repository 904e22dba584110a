namespace GALVENO.StructModel.Structure
{
    /// <summary>A direction a support holds: the three displacements and the three rotations.</summary>
    public enum SupportDirrection
    {
        DirX,
        DirY,
        DirZ,
        DirRx,
        DirRy,
        DirRz
    }
}
