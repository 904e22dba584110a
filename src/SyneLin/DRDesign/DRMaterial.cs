namespace SyneLin.DRDesign
{
    /// <summary>
    /// A material of a design model, named as in the model's material library.
    /// </summary>
    public class DRMaterial
    {
        public string Name { get; set; }

        /// <summary>Modulus of elasticity [Pa].</summary>
        public double E { get; set; }

        /// <summary>
        /// The value the reinforcement diagrams divide the design yield stress by to get the yield
        /// strain: the modulus of elasticity.
        /// </summary>
        public double GetTensileStrengthValue()
        {
            return E;
        }
    }
}
