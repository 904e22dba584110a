using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Makes the elements of a 3D design model, each added to the given group.
    /// </summary>
    public interface IDRModelFactory3D
    {
        ModelBase CreateSweptSolidInstance(IScriptExecutionContext context, Model3DGroup group);

        ModelBase CreateWallInstance(IScriptExecutionContext context, Model3DGroup group);
    }
}
