namespace SyneLin.DRDesign
{
    /// <summary>
    /// The direction concrete is cast in, along the plus or minus axis of the model (p = plus,
    /// m = minus); a 2D model uses the x and y ones.
    /// </summary>
    public enum DirectionOfConcreting
    {
        DOCpCx,
        DOCmCx,
        DOCpCy,
        DOCmCy,
        DOCpCz,
        DOCmCz
    }
}
