namespace SyneLin.DRDesign
{
    /// <summary>
    /// Ultimate-state stress-strain diagram of reinforcement steel, made for its material.
    /// </summary>
    public class MaterialDiagramReinfSteelULS : MaterialDiagram, IMaterialDiagramReinfSteel
    {
        public DRMaterial Material { get; set; }

        public DRMaterial Set { get => Material; set => Material = value; }

        public bool WithHardening { get; set; }

        public bool IsAdditional { get; set; }
    }
}
