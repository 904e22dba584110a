namespace SyneLin.DRDesign
{
    /// <summary>A reinforcement steel stress-strain diagram of a design calculation case, linked to the model's steel material.</summary>
    public interface IMaterialDiagramReinfSteel
    {
        /// <summary>The model material the diagram is for.</summary>
        DRMaterial Material { get; }

        /// <summary>The diagram has a hardening branch after yield.</summary>
        bool WithHardening { get; }

        /// <summary>The strain limit of the steel is given in addition.</summary>
        bool IsAdditional { get; }
    }
}
