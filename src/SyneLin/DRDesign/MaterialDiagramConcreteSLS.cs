namespace SyneLin.DRDesign
{
    /// <summary>
    /// Service-state stress-strain diagram of concrete.
    /// </summary>
    public class MaterialDiagramConcreteSLS : MaterialDiagram
    {
        /// <summary>Modulus of elasticity [Pa].</summary>
        public double Ec { get; set; }

        /// <summary>Compressive strength, design compressive strength and mean tensile strength [Pa].</summary>
        public double Fc { get; set; }

        public double FcCalcDesign { get; set; }

        public double Fctm { get; set; }

        /// <summary>Crack value and creep factor of the diagram.</summary>
        public double Crack { get; set; }

        public double CreepFactor { get; set; }

        /// <summary>Stress limits [Pa]: compression, and compression for the modulus.</summary>
        public double ConcreteSlsStress { get; set; }

        public double ConcreteSlsStressYoungsModulus { get; set; }
    }
}
