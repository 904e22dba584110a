using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Ultimate-state stress-strain diagram of concrete.
    /// </summary>
    public class MaterialDiagramConcreteULS : MaterialDiagram
    {
        /// <summary>Modulus of elasticity [Pa].</summary>
        public double Ec { get; set; }

        /// <summary>Design compressive and tensile strength [Pa].</summary>
        public double FcCalcDesign { get; set; }

        public double FctCalcDesign { get; set; }

        /// <summary>Strain at the peak stress.</summary>
        public double EpsC1 { get; set; }

        /// <summary>Compression strains: limit, inflection and parabola peak.</summary>
        public double StrainConcCompression { get; set; }

        public double StrainConcCompressionInflection { get; set; }

        public double StrainConcCompressionPeakParabola { get; set; }

        /// <summary>The diagram has a tension branch, given by ConcreteTensilePolyline.</summary>
        public bool TensileCurve { get; set; }

        public Polygon2D ConcreteTensilePolyline { get; set; }

        /// <summary>Stress limits [Pa]: tension, compression, and compression for the modulus.</summary>
        public double ConcreteSlsTensileStress { get; set; }

        public double ConcreteSlsStress { get; set; }

        public double ConcreteSlsStressYoungsModulus { get; set; }

        /// <summary>The analysis sub-element (of a member part) the diagram applies to.</summary>
        public object SubElement { get; set; }
    }
}
