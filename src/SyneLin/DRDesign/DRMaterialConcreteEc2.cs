namespace SyneLin.DRDesign
{
    /// <summary>
    /// A concrete material after Eurocode 2 (EN 1992-1-1, table 3.1).
    /// </summary>
    public class DRMaterialConcreteEc2 : DRMaterialConcrete
    {
        /// <summary>Characteristic cube compressive strength [Pa].</summary>
        public double CompressiveStrengthCube { get; set; }

        /// <summary>Mean axial tensile strength [Pa].</summary>
        public double Fctm { get; set; }

        /// <summary>Strains of the diagrams in per mille (parabolic-rectangular, bilinear).</summary>
        public double EpsC2 { get; set; }

        public double EpsC3 { get; set; }

        public ConcDiagramType ConcreteDiagram { get; set; }

        /// <summary>Design compressive strength fcd = fck / gammaC.</summary>
        public double GetFcd(double fctm, double gammaC)
        {
            return CompressiveStrength / gammaC;
        }

        /// <summary>Design tensile strength fctd = fctk,0.05 / gammaC with fctk,0.05 = 0.7 fctm.</summary>
        public double GetFctd(double fctm, double gammaC)
        {
            return 0.7 * fctm / gammaC;
        }
    }
}
