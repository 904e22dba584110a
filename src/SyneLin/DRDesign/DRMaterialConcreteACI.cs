namespace SyneLin.DRDesign
{
    /// <summary>
    /// A concrete material after ACI 318.
    /// </summary>
    public class DRMaterialConcreteACI : DRMaterialConcrete
    {
        /// <summary>Tensile strength [Pa].</summary>
        public double Ft { get; set; }

        /// <summary>Strain at the peak stress.</summary>
        public double EpsC1 { get; set; }

        /// <summary>Stress block factors alpha2 and beta1.</summary>
        public double Alpha2 { get; set; }

        public double Beta1 { get; set; }
    }
}
