namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load along a line of a 3D design model.
    /// </summary>
    public class LineLoadImpulse3D : LoadImpulse3D
    {
    }
}
