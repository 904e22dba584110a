namespace SyneLin.DRDesign
{
    /// <summary>
    /// A reinforcement steel material of a design model.
    /// </summary>
    public class DRMaterialReinforcement : DRMaterial
    {
    }
}
