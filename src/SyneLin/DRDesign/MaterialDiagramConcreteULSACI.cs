namespace SyneLin.DRDesign
{
    /// <summary>
    /// Ultimate-state stress-strain diagram of concrete after ACI 318.
    /// </summary>
    public class MaterialDiagramConcreteULSACI : MaterialDiagramConcreteULS
    {
        /// <summary>Compressive and tensile strength [Pa].</summary>
        public double Fc { get; set; }

        public double Fct { get; set; }

        /// <summary>Stress block factors alpha2 and beta1.</summary>
        public double Alpha2 { get; set; }

        public double Beta1 { get; set; }
    }
}
