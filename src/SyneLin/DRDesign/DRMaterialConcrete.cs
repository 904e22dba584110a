namespace SyneLin.DRDesign
{
    /// <summary>
    /// A concrete material of a design model.
    /// </summary>
    public class DRMaterialConcrete : DRMaterial
    {
        /// <summary>Characteristic cylinder compressive strength [Pa].</summary>
        public double CompressiveStrength { get; set; }
    }
}
