namespace SyneLin.DRDesign
{
    /// <summary>
    /// Ultimate-state stress-strain diagram of concrete after Eurocode 2.
    /// </summary>
    public class MaterialDiagramConcreteULSEc2 : MaterialDiagramConcreteULS
    {
        /// <summary>Coefficient of long-term effects on the compressive strength (alpha_cc).</summary>
        public double AlphaC { get; set; }

        /// <summary>Mean compressive strength [Pa] and mean tensile strength [Pa].</summary>
        public double FcM { get; set; }

        public double Fctm { get; set; }

        public ConcrDiagramType DiagramType { get; set; }

        /// <summary>Strain where the diagram reaches the design strength, and ultimate strain.</summary>
        public double EpsC { get; set; }

        public double EpsCu1 { get; set; }
    }
}
