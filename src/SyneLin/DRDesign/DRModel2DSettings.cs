namespace SyneLin.DRDesign
{
    public class DRModel2DSettings
    {
        public int PartCount { get; set; }

        public double Tolerance { get; set; }

        public double Thickness { get; set; }

        public bool HasTopReinforcement { get; set; }

        public bool HasBottomReinforcement { get; set; }

        public bool NonPersistent { get; set; }

        public bool IsRedesignStirrupSpacingMax { get; set; }

        public double StiffeningCoefficient { get; set; }
    }
}
