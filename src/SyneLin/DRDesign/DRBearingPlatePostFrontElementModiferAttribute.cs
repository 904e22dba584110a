namespace SyneLin.DRDesign
{
    /// <summary>
    /// Attribute marking a model group whose bearing plates are placed after (in front of) the
    /// front element of the member; the bearing plate lookup of a node searches such groups for
    /// the plate's parameters.
    /// </summary>
    public class DRBearingPlatePostFrontElementModiferAttribute
    {
    }
}
