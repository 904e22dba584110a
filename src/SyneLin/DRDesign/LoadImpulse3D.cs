namespace SyneLin.DRDesign
{
    /// <summary>
    /// A load of a 3D design model.
    /// </summary>
    public abstract class LoadImpulse3D : ModelBase
    {
    }
}
