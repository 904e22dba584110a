namespace SyneLin.DRDesign
{
    /// <summary>
    /// Ultimate-state stress-strain diagram of reinforcement steel, made for its material.
    /// </summary>
    public class MaterialDiagramReinfSteelULS : MaterialDiagram, IMaterialDiagramReinfSteel
    {
        public DRMaterial Material { get; set; }

        public DRMaterial Set { get => Material; set => Material = value; }

        public DRMaterial DRMaterial { get => Material; set => Material = value; }

        /// <summary>The diagram takes part in the nonlinear analysis.</summary>
        public bool Active { get; set; }

        public bool WithHardening { get; set; }

        public bool IsAdditional { get; set; }

        /// <summary>A shallow copy: the copy shares the material.</summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
