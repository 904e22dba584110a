namespace SyneLin.MprlModel.Fasteners.Perst
{
    /// <summary>Geometry of a bolt assembly item of the library (MPRL), in m and m².</summary>
    public class BoltAssembly
    {
        public double Diameter { get; set; }

        public double HeadDiameter { get; set; }

        public double DiagonalHeadDiameter { get; set; }

        public double HeadHeight { get; set; }

        public double BoreHole { get; set; }

        public double GrossCssArea { get; set; }

        public double TensileStressArea { get; set; }

        public double NutThickness { get; set; }

        public double WasherThickness { get; set; }

        public bool WasherAtHeat { get; set; }

        public bool WasherAtNut { get; set; }
    }
}
